/*
 * Routes a toggle's bool to OnToggleOn or OnToggleOff. At start it raises OnToggleOn only when
 * toggleOnAtStart is set; otherwise nothing is raised.
 */
using UnityEngine;
using UnityEngine.Events;

namespace GarleLin
{
	public class ToggleFilter : MonoBehaviour
	{
		[SerializeField]
		private bool toggleOnAtStart;

		public UnityEvent OnToggleOn;
		public UnityEvent OnToggleOff;

		private void Start ()
		{
			if (toggleOnAtStart) {
				OnToggled (true);
			}
		}

		public void OnToggled (bool value)
		{
			if (value) {
				if (OnToggleOn != null) OnToggleOn.Invoke();
			} else {
				if (OnToggleOff != null) OnToggleOff.Invoke();
			}
		}
	}
}
