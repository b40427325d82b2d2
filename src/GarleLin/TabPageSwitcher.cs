/*
 * Switches the TabView to the serialized pageId, or to any page passed in.
 */
using UnityEngine;
using MaterialUI;

namespace GarleLin
{
	public class TabPageSwitcher : MonoBehaviour 
	{
		[SerializeField]
		private int pageId;

		[SerializeField]
		private TabView tabView;

		public void Switch ()
		{
			Switch(pageId);
		}


		public void Switch (int pageId)
		{
			tabView.SetPage(pageId);
		}
	}
}
