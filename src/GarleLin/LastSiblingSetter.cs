/*
 * Moves this transform to the end of its parent's child list.
 */
using MaterialUI;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GarleLin
{
	public class LastSiblingSetter : MonoBehaviour
	{
		public void SetLastSibling ()
		{
			transform.SetAsLastSibling ();
		}
	}
}
