using UnityEngine;
using UnityEngine.UI;

namespace GarleLin
{
    /// <summary>
    /// Width -1, the unset value, is what ClearPreferredWidth writes.
    /// </summary>
    [RequireComponent(typeof(LayoutElement))]
	public class PreferredWidthSetter : MonoBehaviour 
	{
		public void SetPreferredWidth (int width)
		{
			GetComponent<LayoutElement>().preferredWidth = width;
		}

		public void ClearPreferredWidth ()
		{
			GetComponent<LayoutElement>().preferredWidth = -1;
		}
	}
}
