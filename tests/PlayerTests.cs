/*
 * Drives a player built by SceneTest.Player on a wide ground through held keys and frame stepping.
 * It checks running, facing, footsteps, charged jumps, death against the camera height, and NPC
 * dialogue that freezes movement. Host.Hold() with no keys releases input. Flight follows a jump
 * frame by frame until the landing sound starts and reports the peak height, which lets two jumps
 * be compared.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : SceneTest
{
    [Fact]
    public void ArrowsRunTurnAndLoopFootstepsOnlyWhileMoving()
    {
        var player = Player();
        var animator = player.GetComponent<Animator>();
        // The short settle lets the player come to rest on the ground before the start x is read.
        Run(0.2f);
        float start = player.transform.position.x;

        Host.Hold(KeyCode.RightArrow);
        Run(1f);
        // At Speed 5 for 1 s the player should cover about 5 units.
        Assert.InRange(player.transform.position.x - start, 4.8f, 5.2f);
        Assert.Equal(1f, player.transform.localScale.x);
        Assert.True(animator.GetBool("Running"));
        Assert.True(player.FootstepAudioSource.isPlaying);

        Host.Hold(KeyCode.LeftArrow);
        Run(0.2f);
        Assert.Equal(-1f, player.transform.localScale.x);
        // Velocity is set directly, so moving left gives exactly -5.
        Assert.Equal(-player.Speed, player.GetComponent<Rigidbody2D>().velocity.x);

        Host.Hold();
        Run(0.1f);
        Assert.False(animator.GetBool("Running"));
        Assert.False(player.FootstepAudioSource.isPlaying);
        Assert.Equal(0f, player.GetComponent<Rigidbody2D>().velocity.x);
    }

    [Fact]
    public void HeldSpaceChargesAJumpThatLandsWithASound()
    {
        var player = Player();
        var animator = player.GetComponent<Animator>();
        Run(0.2f);
        float start = player.transform.position.x;

        Host.Hold(KeyCode.Space, KeyCode.RightArrow);
        Run(0.5f);
        Assert.True(animator.GetBool("Crouching"));
        // While Space is held the player crouches and stays put even with RightArrow down.
        Assert.Equal(start, player.transform.position.x);
        Assert.True(player.JumpChargeSlider.gameObject.activeSelf);
        // The slider shows held seconds, so 0.5 s of charging reads about 0.5.
        Assert.InRange(player.JumpChargeSlider.value, 0.45f, 0.55f);
        Assert.Equal(player.MaxJumpChargeTime, player.JumpChargeSlider.maxValue);

        float charge = player.JumpChargeSlider.value;
        Host.Hold();
        Host.Frame(Frame);
        // Vertical velocity is Lerp(MinJumpforce, MaxJumpforce, charge / MaxJumpChargeTime),
        // compared to 3 decimals. If MaxJumpChargeTime were 1, a charge of 0.5 would give the
        // midpoint of the two forces.
        Assert.Equal(Mathf.Lerp(player.MinJumpforce, player.MaxJumpforce, charge / player.MaxJumpChargeTime), player.GetComponent<Rigidbody2D>().velocity.y, 3);
        Assert.True(player.JumpAudioSource.isPlaying);
        Assert.False(player.JumpChargeSlider.gameObject.activeSelf);
        float shortJump = Flight(player);

        Host.Hold(KeyCode.Space);
        Run(2f);
        // Holding for 2 s caps the charge at MaxJumpChargeTime.
        Assert.Equal(player.MaxJumpChargeTime, player.JumpChargeSlider.value);
        Host.Hold();
        Host.Frame(Frame);
        // A full charge must peak more than one unit above the half charge.
        Assert.True(Flight(player) > shortJump + 1f);
    }

    /// <summary>
    /// Runs until the landing sound plays and gives the highest point reached.
    /// </summary>
    static float Flight(playerMov player)
    {
        float top = player.transform.position.y;
        // The 300-frame limit (5 s) ends the loop even if the player never lands; the assert below
        // then fails.
        for (int frame = 0; frame < 300 && !player.LandingAudioSource.isPlaying; frame++)
        {
            Host.Frame(Frame);
            top = System.Math.Max(top, player.transform.position.y);
        }
        Assert.True(player.LandingAudioSource.isPlaying);
        // The ground spans y -1 to 0, so a landed player sits near y 0.
        Assert.InRange(player.transform.position.y, -0.1f, 0.2f);
        return top;
    }

    [Fact]
    public void PlayerDiesAtTheCamerasHeight()
    {
        var player = Player();
        player.mainCamera = New<Camera>("Camera");
        // With the camera below the player, no death message may appear in the captured console
        // output.
        player.mainCamera.transform.position = new Vector3(0, -0.5f, 0);
        Run(0.5f);
        Assert.DoesNotContain("¡El jugador ha muerto!", Log);

        // Raising the camera above the player's height triggers the death log within one frame.
        player.mainCamera.transform.position = new Vector3(0, 0.5f, 0);
        Host.Frame(Frame);

        Assert.Contains("¡El jugador ha muerto!", Log);
    }

    [Fact]
    public void TalkingToTheNpcShowsEachLineWhileThePlayerIsFrozen()
    {
        var player = Player();
        var npc = New<NPCInteraction>("NPC");
        npc.transform.position = new Vector3(4, 0.5f, 0);
        var area = npc.gameObject.AddComponent<BoxCollider2D>();
        area.isTrigger = true;
        // The 2 by 2 trigger centred at x 4 covers x 3 to 5.
        area.size = new Vector2(2, 2);
        var prompt = npc.TeclaE = new GameObject("TeclaE");
        var dialogue = New<DialogueManager>("DialogueManager");
        var panel = dialogue.panelDialogo = new GameObject("PanelDialogo");
        var text = dialogue.textoDialogo = New<Text>("TextoDialogo");
        dialogue.lineas = new[] { "Hola", "Adiós" };
        Run(0.2f);
        Assert.False(prompt.activeSelf || panel.activeSelf);

        Host.Hold(KeyCode.RightArrow);
        // About 3 units of walking at speed 5 brings the player into the trigger.
        Run(0.6f);
        Host.Hold();
        Run(0.1f);
        Assert.True(prompt.activeSelf);
        float there = player.transform.position.x;

        Press(KeyCode.E);
        Assert.True(panel.activeSelf && player.IsFrozen);
        Assert.Equal("Hola", text.text);
        Host.Hold(KeyCode.LeftArrow);
        Run(0.2f);
        // While frozen, holding LeftArrow must not move the player at all.
        Assert.Equal(there, player.transform.position.x);
        Press(KeyCode.E);
        Assert.Equal("Adiós", text.text);
        Press(KeyCode.E);
        // A press after the last line closes the panel and frees the player.
        Assert.False(panel.activeSelf || player.IsFrozen);

        Host.Hold(KeyCode.LeftArrow);
        Run(0.5f);
        // Walking 0.5 s left (about 2.5 units) leaves the area, hiding the prompt, and E then
        // opens nothing.
        Assert.True(player.transform.position.x < there - 2f);
        Assert.False(prompt.activeSelf);
        Press(KeyCode.E);
        Assert.False(panel.activeSelf);
    }
}
