/*
 * Sets the required Canvas's sorting order to a given value, to the serialized sortingOrder, or
 * back to 0.
 */
using UnityEngine;
using TMPro;

using DarkTonic.CoreGameKit;

namespace GarleLin
{
    [RequireComponent(typeof(Canvas))]
	public class SortingOrderSetter : MonoBehaviour 
	{
		[SerializeField]
		private int sortingOrder;

		public void SetSortingOrder (int order)
		{
			var canvas = GetComponent<Canvas>();
			canvas.sortingOrder = order;
		}

		public void SetSortingOrder ()
		{
			SetSortingOrder(sortingOrder);
		}

		public void ClearSortingOrder ()
		{
			SetSortingOrder(0);
		}
	}
}
