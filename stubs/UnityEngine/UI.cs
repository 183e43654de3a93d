// Stand-in for the Unity engine's UI: images and buttons.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        /// <summary>
        /// The button that has the focus.
        /// </summary>
        public static Button selected;

        /// <summary>
        /// What a press runs; the scene wires it.
        /// </summary>
        public System.Action onClick;

        public void Select()
        {
            selected = this;
        }
    }
}
