// Stand-in for Unity's UnityEngine.UI and UnityEngine.EventSystems, not the engine: the UI objects
// keep their values, and a selected UI object counts as the one under the pointer.
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }
        public GameObject currentSelectedGameObject { get; private set; }

        public EventSystem() { current = this; }

        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
        public bool IsPointerOverGameObject() => currentSelectedGameObject != null;
    }
}

namespace UnityEngine.UI
{
    public class Text : EventSystems.UIBehaviour
    {
        string value;

        public string text { get => value; set { this.value = value; Player.Say($"{gameObject.name} text {value}"); } }
        public override string ToString() => "Text " + value;
    }

    public class Image : EventSystems.UIBehaviour
    {
        Sprite sprite;

        public Sprite overrideSprite { get => sprite; set { sprite = value; Player.Say($"{gameObject.name} picture {value?.name}"); } }
    }

    public class Slider : EventSystems.UIBehaviour
    {
        public float value;

        public override string ToString() => $"Slider {value:F2}";
    }
}
