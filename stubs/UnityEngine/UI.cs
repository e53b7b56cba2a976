// Stand-in for the Unity engine's UI components (not the engine): the values a player sees and sets.
namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value;
    }

    public class Text : Component
    {
        public string text = "";
    }

    public class Toggle : Component
    {
        public bool isOn;
    }

    public class Image : Component
    {
        public Color color = new Color(1f, 1f, 1f);
    }

    public class Button : Component
    {
        public Image image { get { return GetComponent<Image>(); } }
    }
}
