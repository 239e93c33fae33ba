// Stand-in for Unity's UI (UnityEngine.UI) and event system (UnityEngine.EventSystems): the
// components hold what they would draw; a press reaches OnPointerDown only when the host calls it.
namespace UnityEngine.UI
{
    public class RawImage : Component
    {
        public Texture2D texture { get; set; }
        public bool enabled { get; set; }
    }

    public class Text : Component
    {
        public string text { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public class PointerEventData
    {
    }
}
