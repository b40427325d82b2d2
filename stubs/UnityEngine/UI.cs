// Stand-in for the engine's UI modules (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): widgets as plain components, events as listener lists.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	[Serializable]
	public abstract class UnityEventBase
	{
		protected readonly List<Delegate> calls = new List<Delegate>();

		public void RemoveAllListeners() { calls.Clear(); }
	}

	// Invoke runs over a copy, so a listener may add or remove listeners while it runs.
	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveListener(UnityAction call) { calls.Remove(call); }
		public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
	}

	[Serializable]
	public class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) { calls.Add(call); }
		public void RemoveListener(UnityAction<T0, T1> call) { calls.Remove(call); }
		public void Invoke(T0 arg0, T1 arg1) { foreach (UnityAction<T0, T1> call in calls.ToArray()) call(arg0, arg1); }
	}
}

namespace UnityEngine.UI
{
	/// <summary>
	/// Unlike Unity's Button, this one has no onClick event and no pointer handling, and
	/// interactable is a plain field whose changes trigger nothing.
	/// </summary>
	public class Button : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}

	public class LayoutElement : MonoBehaviour
	{
		public float preferredWidth = -1;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public int pixelDragThreshold = 10;
	}
}
