// Stand-in for Unity's event system interfaces (UnityEngine.EventSystems): the pointer handlers the host's pointer command calls.
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
    }
    public class EventSystem : MonoBehaviour { }
}
