/*
 * Rebroadcasts inherited world-variable change callbacks as messages that carry the old and new
 * values. Integer changes go to WORLD_VARIABLE_CHANGED_ plus the uppercased variableName; for
 * example, score gives WORLD_VARIABLE_CHANGED_SCORE, which WorldVariableListenerTMPProInt listens
 * for.
 */
using UnityEngine;

using DarkTonic.CoreGameKit;
using com.ootii.Messages;
using GarleLin;

namespace GarleLin
{
	public class WorldVariableDispatcher : WorldVariableListener
	{
		[SerializeField]
		private bool isDispatchOnStart;

		private void Start ()
		{
			if (isDispatchOnStart) {
				var value = WorldVariableTracker.GetWorldVariable(variableName).CurrentIntValue;
				// The current value is sent as both the new and the old value, so listeners get an
				// initial update.
				UpdateValue(value, value);
			}
		}

		public override void UpdateValue(int newValue, int oldVal)
		{
			var data = new WorldVariableData<int>{newValue=newValue, oldValue=oldVal};
			MessageDispatcher.SendMessage(
			  this,
			  "WORLD_VARIABLE_CHANGED_" + variableName.ToUpper(),
			  data,
			  0
			);
		}

		public override void UpdateFloatValue (float newValue, float oldVal)
		{
			var data = new WorldVariableData<float>{newValue=newValue, oldValue=oldVal};
			MessageDispatcher.SendMessage(
			  "WORLD_VARIABLE_CHANGED",
			  variableName,
			  data,
			  0
			);
		}
	}

	public class WorldVariableData<T> 
	{
		public T newValue;
		public T oldValue;
	}
}
