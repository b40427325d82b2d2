// Stand-in for the TextMesh Pro add-on (TMPro): a text label and an input field as plain components.
using UnityEngine;
using UnityEngine.Events;

namespace TMPro
{
	public class TextMeshProUGUI : MonoBehaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	// Setting text keeps at most characterLimit characters (0: no limit) and raises onValueChanged when it changes.
	public class TMP_InputField : MonoBehaviour
	{
		public int characterLimit;
		public UnityEvent<string> onValueChanged = new UnityEvent<string>();
		private string value = "";

		public string text
		{
			get { return value; }
			set
			{
				string next = value ?? "";
				if (characterLimit > 0 && next.Length > characterLimit) next = next.Substring(0, characterLimit);
				if (next == this.value) return;
				this.value = next;
				onValueChanged.Invoke(next);
			}
		}
	}
}
