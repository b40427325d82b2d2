/*
 * Collects NodeCanvas action tasks in the Train category that a behaviour graph runs as single
 * steps. Each task does its work in OnExecute and then calls EndAction(true), so the graph sees
 * success every time. Tasks take settings from blackboard parameters, spawn pooled objects through
 * PoolBoss, read and write world variables by name on every call, fire custom and audio events,
 * and log analytics events.
 */
using UnityEngine;
using ParadoxNotion;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using DarkTonic.CoreGameKit;
using DarkTonic.MasterAudio;
using SA.AndroidNative.Firebase;
using System.Collections.Generic;
using Mad;

/// <summary>
/// The outer MonoBehaviour serves only as a container for the nested task classes.
/// </summary>
public class TrainAction : MonoBehaviour {

	public TrainAction(){}

	[Category("Train")]
	public class SpawnTrain : ActionTask {

		public BBParameter<Transform> trainSpawnPoint;
		protected override void OnExecute()
		{

				// Copies the spawn point's world position component by component, so the pooled
				// Train item appears there with no rotation.
				PoolBoss.SpawnInPool ("Train", new Vector3 (trainSpawnPoint.value.position.x, trainSpawnPoint.value.position.y, trainSpawnPoint.value.position.z), Quaternion.identity);

			EndAction(true);
		}
	}

	[Category("Train")]
	public class SpawnPlayer : ActionTask {

		public BBParameter<Transform> parent;
		public BBParameter<Transform> playerSpawnPoint;
		private Transform player;
		protected override void OnExecute()
		{
			// Spawns the pooled item at the spawn point's position, parented under parent.value,
			// and keeps the result in the player field.
			player = PoolBoss.Spawn( 
				"talrotor-container",
				new Vector3 (playerSpawnPoint.value.position.x, playerSpawnPoint.value.position.y, playerSpawnPoint.value.position.z), 
				Quaternion.identity,
				parent.value);


			EndAction(true);
		}
	}

	[Category("Train")]
	public class SpawnExplosionVfx : ActionTask {

		private Transform player;
		protected override void OnExecute()
		{
			// The effect always spawns at the world origin, not at the agent's position.
			PoolBoss.SpawnInPool(
				"grenade-vfx_2",
				Vector3.zero, 
				Quaternion.identity);


			EndAction(true);
		}
	}

	[Category("Train")]
	public class SetWorldVariableTotalNumberOfZombiesPerWave : ActionTask {

		int wave;
		public BBParameter<ZomblinTotalCountConfig> count;
		protected override void OnExecute()
		{
			// The current Wave is used as an index, so with Wave 2 the entry at index 2 becomes
			// the new total, and Wave must stay within the config's bounds.
			wave = WorldVariableTracker.GetWorldVariable ("Wave").CurrentIntValue;
			WorldVariableTracker.GetWorldVariable ("TotalNumberOfZombiesPerWave").SetIntValueIfAllowed (count.value.TotalNumberOfZombiesPerWave[wave]);
			EndAction(true);
		}
	}


	[Category("Train")]
	public class DispatchMessage : ActionTask {

		public BBParameter<string> eventName;
		public BBParameter<string> message;
		protected override void OnExecute()
		{
			// Sends eventName with message as its data, from the agent's GameObject, with zero
			// delay.
			com.ootii.Messages.MessageDispatcher.SendMessage(this.ownerAgent.gameObject, eventName.value,message.value, 0f);
			EndAction(true);
		}
	}

	[Category("Train")]
	public class AddWaveCountValue : ActionTask {


		public BBParameter<int> add;
		int wave;
		protected override void OnExecute()
		{
			// With Wave 3 and add 2 the new value is 5; a negative add lowers it.
			wave = WorldVariableTracker.GetWorldVariable ("Wave").CurrentIntValue;
			WorldVariableTracker.GetWorldVariable ("Wave").SetIntValueIfAllowed (wave + add.value );
			EndAction(true);
		}
	}

	[Category("Train")]
	public class SetWorldVariableValue : ActionTask {

		int worldVariable;
		int returnValue;
		public BBParameter<string> worldVariableName;


		public OperationMethod Operation;

		public BBParameter<int> valueA;
		protected override void OnExecute()
		{
			// Reads, combines and writes back the same named variable: with Operation Add, a
			// current value of 10 and valueA 5, it becomes 15.
			worldVariable = WorldVariableTracker.GetWorldVariable (worldVariableName.value).CurrentIntValue;
			returnValue = OperationTools.Operate (worldVariable ,valueA.value,Operation);
			WorldVariableTracker.GetWorldVariable (worldVariableName.value).SetIntValueIfAllowed (returnValue);
			EndAction(true);
		}
	}

	[Category("Train")]
	public class FireCustomEvents : ActionTask {


		public BBParameter<string> eventName;
		protected override void OnExecute()
		{
			LevelSettings.FireCustomEvent (eventName.value, this.ownerAgent.gameObject.transform,true);
			EndAction(true);
		}
	}

	[Category("Train")]
	public class SaveHighestWave : ActionTask {

		protected override void OnExecute()
		{

			// With Wave 4 and HighestWave 3, HighestWave becomes 5 and the event logs 5; with
			// HighestWave 5 nothing is written or logged.
			var wave = WorldVariableTracker.GetWorldVariable ("Wave").CurrentIntValue +1;
			var highestWave = WorldVariableTracker.GetWorldVariable ("HighestWave").CurrentIntValue ;

			if (wave > highestWave) {

				WorldVariableTracker.GetWorldVariable ("HighestWave").SetIntValueIfAllowed (wave);

				var data = new Dictionary<string, object>();
				data.Add ("Wave", wave);
				Analytics.LogEvent ("HighestWave", data);	

			}

			EndAction(true);
		}
	}

	[Category("Train")]
	public class PauseMasterAudioMixer : ActionTask {
		protected override void OnExecute()
		{
			MasterAudio.PauseMixer ();
			EndAction(true);
		}
	}

	[Category("Train")]
	public class DisableMixer : ActionTask {
		public BBParameter<bool> enable;
		protected override void OnExecute()
		{
			// true mutes the mixer and false unmutes it.
			MasterAudio.MixerMuted = enable.value;
			EndAction(true);
		}
	}


	[Category("Train")]
	public class UnPauseMasterAudioMixer : ActionTask {
		protected override void OnExecute()
		{
			MasterAudio.UnpauseMixer ();
			EndAction(true);
		}
	}

	[Category("Train")]
	public class FireCustomEventsAudio : ActionTask {


		public BBParameter<string> eventName;

		protected override void OnExecute()
		{
			// Routes the event through Master Audio rather than LevelSettings.
			MasterAudio.FireCustomEvent (eventName.value, this.ownerAgent.gameObject.transform,true);
			EndAction(true);
		}
	}

	[Category("Train")]
	public class SetGameOver : ActionTask {
		public BBParameter<bool> isGameOver;
		protected override void OnExecute()
		{
			// Because the value comes from the blackboard, the same task can both set and clear
			// game over.
			LevelSettings.IsGameOver = isGameOver.value;
			EndAction(true);
		}
	}


	[Category("Train")]
	public class FireEventUserDied : ActionTask {
		protected override void OnExecute()
		{
			// GameLength is sent as a float under the Time key; the next two tasks differ only in
			// the event name.
			var val = WorldVariableTracker.GetWorldVariable ("GameLength").CurrentFloatValue;

			var data = new Dictionary<string, object>();
			data.Add ("Time", val);
			Analytics.LogEvent ("GameLength_userDied", data);	
			EndAction(true);
		}
	}

	[Category("Train")]
	public class FireEventUseContinue : ActionTask {
		protected override void OnExecute()
		{
			var val = WorldVariableTracker.GetWorldVariable ("GameLength").CurrentFloatValue;

			var data = new Dictionary<string, object>();
			data.Add ("Time", val);
			Analytics.LogEvent ("GameLength_userDied_UseContinue", data);	
			EndAction(true);
		}
	}

	[Category("Train")]
	public class FireEventUseAds : ActionTask {
		protected override void OnExecute()
		{
			var val = WorldVariableTracker.GetWorldVariable ("GameLength").CurrentFloatValue;

			var data = new Dictionary<string, object>();
			data.Add ("Time", val);
			Analytics.LogEvent ("GameLength_userDied_UseAds", data);	
			EndAction(true);
		}
	}

	[Category("Train")]
	public class FireEventHighestWave : ActionTask {
		protected override void OnExecute()
		{
			// Logs the stored record as is, without the comparison SaveHighestWave makes.
			var val = WorldVariableTracker.GetWorldVariable ("HighestWave").CurrentIntValue;

			var data = new Dictionary<string, object>();
			data.Add ("Wave", val);
			Analytics.LogEvent ("HighestWave", data);	
			EndAction(true);
		}
	}

	[Category("Train")]
	public class FireEventNumberOfAmmo : ActionTask {
		protected override void OnExecute()
		{
			// The grenade task below follows the same pattern with its own variable, key and event
			// name.
			var val = WorldVariableTracker.GetWorldVariable ("NumberOfAmmo").CurrentIntValue;

			var data = new Dictionary<string, object>();
			data.Add ("Ammo", val);
			Analytics.LogEvent ("Number_of_times_user_bought_Ammo", data);	
			EndAction(true);
		}
	}

	[Category("Train")]
	public class FireEventNumberOfGrenade : ActionTask {
		protected override void OnExecute()
		{
			var val = WorldVariableTracker.GetWorldVariable ("NumberOfGrenade").CurrentIntValue;

			var data = new Dictionary<string, object>();
			data.Add ("Grenades", val);
			Analytics.LogEvent ("Number_of_times_user_bought_Grenades", data);	
			EndAction(true);
		}
	}

}
