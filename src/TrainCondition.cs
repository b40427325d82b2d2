/*
 * Holds a behaviour-tree condition task comparing the per-wave zombie total world variable with a
 * blackboard integer using the chosen operation.
 */
using NodeCanvas.Framework;
using ParadoxNotion;
using NodeCanvas.BehaviourTrees;
using ParadoxNotion.Design;
using UnityEngine;
using NodeCanvas.Tasks;
using DarkTonic.CoreGameKit;

public class TrainCondition : MonoBehaviour {
	[Category("Train")]
	public class CheckNumberOfZombies : ConditionTask{
		public CompareMethod operation;
		public BBParameter<int> zombies;
		int zombiesCount;
		protected override bool OnCheck() {
			zombiesCount = WorldVariableTracker.GetWorldVariable ("TotalNumberOfZombiesPerWave").CurrentIntValue;
			// The world value is the left operand and zombies the right.
			return OperationTools.Compare (zombiesCount, zombies.value, operation);
		}
	}
}
