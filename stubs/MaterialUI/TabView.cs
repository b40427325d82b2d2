// Stand-in for the MaterialUI add-on: a tab view that shows one of its page objects at a time.
using System.Collections.Generic;
using UnityEngine;

namespace MaterialUI
{
	public class TabView : MonoBehaviour
	{
		public List<GameObject> pages = new List<GameObject>();

		public void SetPage(int index)
		{
			for (int i = 0; i < pages.Count; i++) pages[i].SetActive(i == index);
		}
	}
}
