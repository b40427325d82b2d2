/*
 * Colors the text from a toggle's value, onColor for true and offColor for false, applied
 * instantly when isTween is off.
 */
using UnityEngine;
using TMPro;

namespace GarleLin
{
	public class ToggleTextColor : MonoBehaviour
	{
		[SerializeField]
		private TextMeshProUGUI textMesh;

		[SerializeField]
		private Color onColor;

		[SerializeField]
		private Color offColor;

		[SerializeField]
		private bool isTween;

		public void Toggle (bool value)
		{
			if (!isTween) {
				textMesh.color = value ? onColor : offColor;
				return;
			}
		}
	}
}
