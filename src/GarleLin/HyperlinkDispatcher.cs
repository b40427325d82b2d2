/*
 * Opens the serialized url through Application.OpenURL when OpenUrl is called.
 */
using UnityEngine;

namespace GarleLin
{
	public class HyperlinkDispatcher : MonoBehaviour 
	{
		[SerializeField]
		private string url;

		public void OpenUrl ()
		{
			Application.OpenURL(url);
		}
	}
}
