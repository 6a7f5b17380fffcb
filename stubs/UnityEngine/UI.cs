// Stand-in for the Unity engine: the UI components, which draw nothing.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public string text = "";
    }

    public class Slider : Component
    {
        public float value;
        public float maxValue = 1f;
    }
}
