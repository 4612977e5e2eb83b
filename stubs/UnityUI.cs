// Stand-in for UnityEngine.UI: the Text, Button and RawImage widgets that the scripts use.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }
}
