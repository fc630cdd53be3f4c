/*
 * Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems): the
 * components the scripts read and write, with no drawing. The host plays the event system's part
 * by calling the drag handlers.
 */
namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Image : Behaviour { }
    public class Slider : Behaviour { public float value; }
    public class ScrollRect : Behaviour
    {
        public bool inertia = true;
        public float elasticity = 0.1f;
        public float horizontalNormalizedPosition, verticalNormalizedPosition;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
