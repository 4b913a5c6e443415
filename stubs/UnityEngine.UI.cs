// Stands in for the engine's UI components (UnityEngine.UI), its UnityEvent and UnityAction
// (UnityEngine.Events) and the UnityEngine.EventSystems namespace. Nothing is drawn: each component
// keeps what it is told.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	// Listeners added while the host builds a scene stand for the ones set in the editor: they are
	// kept by RemoveAllListeners and called first.
	public class UnityEvent
	{
		List<UnityAction> scene = new List<UnityAction>(), calls = new List<UnityAction>();
		public void AddListener(UnityAction a) { (EngineHost.Building ? scene : calls).Add(a); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke() { foreach (UnityAction a in scene.ToArray()) a(); foreach (UnityAction a in calls.ToArray()) a(); }
		// A copy keeps the editor's listeners, pointed at the copies of the objects they call.
		internal void Copy(UnityEvent from, System.Func<Object, Object> map) { foreach (UnityAction a in from.scene) scene.Add(a.Target is Object o ? (UnityAction)System.Delegate.CreateDelegate(typeof(UnityAction), map(o), a.Method) : a); }
	}

	public class UnityEvent<T0>
	{
		List<UnityAction<T0>> scene = new List<UnityAction<T0>>(), calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> a) { (EngineHost.Building ? scene : calls).Add(a); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke(T0 v) { foreach (UnityAction<T0> a in scene.ToArray()) a(v); foreach (UnityAction<T0> a in calls.ToArray()) a(v); }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour { }
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		[SerializeField] float m_FillAmount = 1;
		// Kept within 0..1.
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = System.Math.Clamp(value, 0f, 1f); } }
	}

	public class Text : Graphic
	{
		public string text;
	}

	public class Outline : Behaviour
	{
		public Color effectColor = new Color(0, 0, 0, 0.5f);
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	// A copy made by Instantiate keeps the editor's listeners, not those added at run time.
	public class Button : Selectable
	{
		UnityEvent m_OnClick;
		public UnityEvent onClick { get { return m_OnClick ?? (m_OnClick = new UnityEvent()); } }
	}

	public class Slider : Selectable
	{
		[SerializeField] float m_Value;
		UnityEvent<float> m_OnValueChanged;
		public UnityEvent<float> onValueChanged { get { return m_OnValueChanged ?? (m_OnValueChanged = new UnityEvent<float>()); } }
		// Setting a different value calls onValueChanged with it.
		public float value
		{
			get { return m_Value; }
			set { if (m_Value == value) return; m_Value = value; onValueChanged.Invoke(value); }
		}
	}
}
