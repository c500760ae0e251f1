// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.EventSystems): the controls keep
// their state; the host reads it to print the screen and sets it as the player's input. A toggle runs
// the handler the scene wires to it when its value changes.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public virtual Color color { get; set; } = Color.white;

        public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }

        public virtual void SetNativeSize() { }
    }

    public class Text : Graphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        /// <summary>A blank sprite named after its object with frame index 0 until the code sets one.</summary>
        public Sprite sprite;
        public float fillAmount = 1f;

        internal override void Attached()
        {
            if (sprite == null) { sprite = (Sprite)Resources.Placeholder(typeof(Sprite), gameObject.name + "_0"); }
        }
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;

        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        bool on;

        /// <summary>The handler the scene wires to the toggle (stubs/Player); it runs when isOn changes.</summary>
        public System.Action<bool> onValueChanged;

        /// <summary>Setting a new value fires onValueChanged, as the engine does.</summary>
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) { return; }
                on = value;
                onValueChanged?.Invoke(value);
            }
        }

        internal override void Attached() { PlayerLoop.toggleAdded?.Invoke(this); }
    }

    public class Slider : Selectable
    {
        public float value;
    }

    public class Scrollbar : Selectable
    {
        public float value;
        public int numberOfSteps;
    }

    public class InputField : Selectable
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        public bool IsPointerOverGameObject() { return false; }
    }
}
