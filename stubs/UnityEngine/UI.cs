// Stand-in for Unity's UI (UnityEngine.UI) and its pointer events (UnityEngine.EventSystems): the
// state the scripts set and read; nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color;
	}

	public class Button : Behaviour { }

	/// <summary>The value stays between 0 and maxValue, as a Unity slider keeps it.</summary>
	public class Slider : Behaviour
	{
		float current, max = 1f;

		public float maxValue { get { return max; } set { max = value; this.value = current; } }
		public float value { get { return current; } set { current = System.Math.Clamp(value, 0f, System.Math.Max(max, 0f)); } }
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}
}
