/*
 * Awake puts a single space into the text; Clear later empties it entirely.
 */
using UnityEngine;
using TMPro;

namespace GarleLin
{
	public class ClearText : MonoBehaviour 
	{
		[SerializeField]
		private TextMeshProUGUI textMesh;

		private void Awake ()
		{
			textMesh.text = " ";
		}

		public void Clear ()
		{
			textMesh.text = string.Empty;
		}
	}
}
