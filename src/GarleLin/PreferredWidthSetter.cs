using UnityEngine;
using UnityEngine.UI;

namespace GarleLin
{
    /// <summary>
    /// Width 0 is what ClearPreferredWidth writes.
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
			GetComponent<LayoutElement>().preferredWidth = 0;
		}
	}
}
