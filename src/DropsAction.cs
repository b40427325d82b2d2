/*
 * Holds a NodeCanvas action task that reads the DropsBullet world variable and then ends
 * successfully.
 */
using UnityEngine;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using DarkTonic.CoreGameKit;

public class DropsAction : MonoBehaviour {

	public DropsAction(){}

	[Category("Drops")]
	public class DropBullet : ActionTask {

		public BBParameter<GameObject> bulletGameobject;
		protected override void OnExecute()
		{
			var bullet = WorldVariableTracker.GetWorldVariable ("DropsBullet").CurrentIntValue;


			EndAction(true);
		}
	}
}
