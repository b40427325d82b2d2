/*
 * MonoBehaviour with only an empty parameterless constructor and no behaviour.
 */
using UnityEngine;
using DarkTonic.CoreGameKit;
using com.ootii.Messages;
using NodeCanvas.Framework;
using Mad;


public class DropsListener : MonoBehaviour
{



	public DropsListener ()
	{

	}
}
