// Stand-in for Unity's event system (UnityEngine.EventSystems): the pointer handlers that a
// button implements; the host calls them for a tap.
namespace UnityEngine.EventSystems
{
	/// <summary>
	/// What the event system tells a handler about the pointer; the scripts read none of it.
	/// </summary>
	public class PointerEventData
	{
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}

	public interface IPointerEnterHandler
	{
		void OnPointerEnter(PointerEventData eventData);
	}

	public interface IPointerExitHandler
	{
		void OnPointerExit(PointerEventData eventData);
	}
}
