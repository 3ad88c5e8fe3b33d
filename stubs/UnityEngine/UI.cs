// Stand-in for the Unity engine, which is not rebuilt: the UI components as the state the scripts
// set and read; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(0.2f, 0.2f, 0.2f, 1);
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }
}
