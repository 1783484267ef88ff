// Stand-in for Unity's UI, events and event system (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems): the members that the game's scripts call and the player drives.
namespace UnityEngine.Events
{
	public delegate void UnityAction ();
	public delegate void UnityAction<T0> (T0 arg0);

	public class UnityEvent
	{
		event UnityAction calls;
		public void AddListener (UnityAction call) => calls += call;
		public void Invoke () => calls?.Invoke ();
	}

	public class UnityEvent<T0>
	{
		event UnityAction<T0> calls;
		public void AddListener (UnityAction<T0> call) => calls += call;
		public void Invoke (T0 arg0) => calls?.Invoke (arg0);
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Text : Behaviour
	{
		public string text = "";
		public Color color = new Color (1, 1, 1);
	}

	public class Image : Behaviour
	{
		public Color color = new Color (1, 1, 1);
	}

	public class Button : Behaviour
	{
		public UnityEvent onClick = new UnityEvent ();
	}

	/// <summary>A control whose new value raises onValueChanged.</summary>
	public class ValueControl<T> : Behaviour
	{
		protected T current;
		public UnityEvent<T> onValueChanged = new UnityEvent<T> ();

		protected void Set (T value)
		{
			if (!Equals (current, value))
			{
				current = value;
				onValueChanged.Invoke (value);
			}
		}
	}

	public class Slider : ValueControl<float>
	{
		/// <summary>
		/// No clamping here, whereas Unity's Slider keeps value within minValue..maxValue, 0..1 by
		/// default.
		/// </summary>
		public float value { get => current; set => Set (value); }
	}

	public class Toggle : ValueControl<bool>
	{
		public Toggle () => current = true;
		public bool isOn { get => current; set => Set (value); }
	}
}

namespace UnityEngine.EventSystems
{
	public interface IPointerDownHandler
	{
		void OnPointerDown (PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp (PointerEventData eventData);
	}

	public struct RaycastResult
	{
		public GameObject gameObject;
	}

	public class PointerEventData
	{
		public RaycastResult pointerCurrentRaycast;
	}
}
