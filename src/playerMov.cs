using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles horizontal movement, a charged jump, footstep and landing sounds, and the charge bar.
/// Input is read in Update and applied to velocity in FixedUpdate.
/// </summary>
public class playerMov : MonoBehaviour
{
    public float Speed;
    public float MaxJumpforce = 15f;    // Fuerza máxima
    public float MinJumpforce = 5f;     // Fuerza mínima para mostrar algo de salto
    public float MaxJumpChargeTime = 1.5f; // Tiempo máximo para cargar el salto

    private float jumpCharge = 0f;      // La "carga" actual
    private bool isChargingJump = false; // Detectar si está cargando
    private Rigidbody2D Rigidbody2D;
    private Animator Animator;
    private float Horizontal;
    
    public AudioSource FootstepAudioSource; // AudioSource para pasos
    public AudioClip FootstepClip;          // Sonido de pasos
    public AudioSource LandingAudioSource;  // AudioSource para aterrizaje
    public AudioClip LandingClip;           // Sonido de aterrizaje
    public AudioSource JumpAudioSource;   // AudioSource para el salto
    public AudioClip JumpClip;            // Sonido del salto
    public Slider JumpChargeSlider; // Slider de carga
    public Camera mainCamera;

    private bool isGrounded = true;
    private bool wasGrounded = true;

    /// <summary>
    /// When set, Update skips all input and FixedUpdate zeroes horizontal speed. Gravity still acts
    /// on vertical velocity.
    /// </summary>
    public bool IsFrozen { get; set; }
    public float footstepPitch = 1.5f;

    void Start()
    {
        Rigidbody2D = GetComponent<Rigidbody2D>();
        Animator = GetComponent<Animator>();

        // Footsteps loop and are started and stopped by movement state, instead of being played
        // once per step.
        FootstepAudioSource.clip = FootstepClip;
        FootstepAudioSource.loop = true;
        FootstepAudioSource.pitch = footstepPitch;

        LandingAudioSource.clip = LandingClip;
        
        JumpAudioSource.clip = JumpClip;

        // The slider is optional. Its maxValue matches MaxJumpChargeTime, so a full charge fills
        // the bar.
        if (JumpChargeSlider != null)
        {
            JumpChargeSlider.value = 0f;
            JumpChargeSlider.maxValue = MaxJumpChargeTime;
            JumpChargeSlider.gameObject.SetActive(false); // Ocultarlo al inicio
        }
    }

    void Update()
    {
        // Returning early also skips the ground check and the charge handling, so any charge in
        // progress stays pending until the player is unfrozen.
        if (IsFrozen)
        {
            Horizontal = 0; // No permite movimiento si está congelado
            FootstepAudioSource.Stop(); // Detiene los pasos
            Animator.SetBool("Running", false); // Asegura que la animación se detenga
            return; // No ejecutes el resto del código si está congelado
        }

        // Obtener el input de movimiento horizontal
        Horizontal = Input.GetAxisRaw("Horizontal");

        // Verificar si el personaje está en el suelo con raycast
        Debug.DrawRay(transform.position, Vector3.down * 0.2f, Color.red); // Cambia la distancia aquí
        // Any 2D collider within 0.2 units below the pivot counts as ground. If the player's own
        // collider overlaps the ray origin, it may count as ground too.
        if (Physics2D.Raycast(transform.position, Vector3.down, 0.2f))  // Cambia a 0.2 para métricas exactas
        {
            isGrounded = true;
        }
        else
        {
            isGrounded = false;
        }

        // Reproducir sonido al aterrizar
        if (isGrounded && !wasGrounded)
        {
            LandingAudioSource.Play();
        }

        // This must run after the landing check, or the transition would never be seen.
        wasGrounded = isGrounded;

        // Controlar animación de suelo
        Animator.SetBool("Grounded", isGrounded);

        // Estado de salto
        if (!isGrounded && !isChargingJump)
        {
            Animator.SetBool("Jump", true); // Si está en el aire y no está cargando
        }
        else if (isGrounded)
        {
            Animator.SetBool("Jump", false); // Si está en el suelo
            Animator.SetBool("Crouching", false); // Asegúrate de que deje de estar agachado
        }

        // Detectar el inicio de la carga del salto
        if (Input.GetKey(KeyCode.Space) && isGrounded)
        {
            StartChargingJump();
        }

        // Detectar soltar la tecla de salto, también si se soltó mientras estaba congelado
        if (!Input.GetKey(KeyCode.Space) && isChargingJump)
        {
            ReleaseJump();
        }

        // Controlar animación de correr/caminar
        if (!isChargingJump && isGrounded)
        {
            Animator.SetBool("Running", Horizontal != 0f);

            if (Horizontal != 0f && isGrounded)
            {
                if (!FootstepAudioSource.isPlaying) // Evitar múltiples reproducciones
                {
                    FootstepAudioSource.Play(); // Reproducir sonido de pasos si se está moviendo
                }
            }
            else if (Horizontal == 0f || !isGrounded)
            {
                FootstepAudioSource.Stop(); // Detener sonido de pasos si no se está moviendo o en el aire
            }
        }
        else
        {
            Animator.SetBool("Running", false);
            FootstepAudioSource.Stop(); // Detener sonido de pasos al saltar
        }
        
        // Voltear el personaje
        if (!isChargingJump)
        {
            if (Horizontal < 0f)
            {
                // Setting the scale outright overwrites any other scale this object had with plus
                // or minus one.
                transform.localScale = new Vector3(-1f, 1f, 1f);
            }
            else if (Horizontal > 0f)
            {
                transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }

        CheckIfDead();
    }

    /// <summary>
    /// Called once per frame while Space is held, so the charge grows by real frame time up to
    /// MaxJumpChargeTime.
    /// </summary>
    private void StartChargingJump()
    {
        isChargingJump = true;
        jumpCharge += Time.deltaTime;
        jumpCharge = Mathf.Clamp(jumpCharge, 0f, MaxJumpChargeTime);

        // Agachar el personaje durante la carga
        Animator.SetBool("Crouching", true);

        // Actualizar el Slider
        if (JumpChargeSlider != null)
        {
            JumpChargeSlider.gameObject.SetActive(true);
            JumpChargeSlider.value = jumpCharge;
        }
    }

    private void ReleaseJump()
    {
        // Normaliza el tiempo en un valor entre 0 y 1
        float chargeFactor = jumpCharge / MaxJumpChargeTime; // Factor entre 0-1
        // Calcular la fuerza basada en la carga
        float jumpForceToApply = Mathf.Lerp(MinJumpforce, MaxJumpforce, chargeFactor);
        
        // The impulse is added on top of the current vertical velocity; that velocity is not reset
        // first.
        Rigidbody2D.AddForce(Vector2.up * jumpForceToApply, ForceMode2D.Impulse);

        isChargingJump = false;
        // The charge is cleared so the next jump starts again from MinJumpforce.
        jumpCharge = 0f;
        
        JumpAudioSource.Play();

        Animator.SetBool("Jump", true);
        Animator.SetBool("Crouching", false); // Desactivar después del salto

        // Reinicia el Slider
        if (JumpChargeSlider != null)
        {
            JumpChargeSlider.value = 0f;
            JumpChargeSlider.gameObject.SetActive(false);
        }
    }

    void FixedUpdate()
    {
        if (IsFrozen)
        {
            Rigidbody2D.velocity = new Vector2(0, Rigidbody2D.velocity.y); // Fija la velocidad
            return;
        }

        // Solo mover si no está cargando el salto
        if (!isChargingJump)
        {
            Rigidbody2D.velocity = new Vector2(Horizontal * Speed, Rigidbody2D.velocity.y);
        }
        else
        {
            // Detener el movimiento mientras carga el salto
            Rigidbody2D.velocity = new Vector2(0, Rigidbody2D.velocity.y);
        }
    }

    private void CheckIfDead()
    {
        // The player counts as dead once at or below the camera's y; a camera that is not assigned
        // disables the check.
        if (mainCamera != null && transform.position.y <= mainCamera.transform.position.y)
        {
            Die();
        }
    }

    private void Die()
    {
        Debug.Log("¡El jugador ha muerto!");
    }
}
