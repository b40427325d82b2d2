/*
 * Holds a behaviour-tree condition task that reads a named world variable's integer value and
 * compares it with a blackboard integer.
 */
using NodeCanvas.Framework;
using ParadoxNotion;
using NodeCanvas.BehaviourTrees;
using ParadoxNotion.Design;
using UnityEngine;
using NodeCanvas.Tasks;
using DarkTonic.CoreGameKit;

public class DropsCondition : MonoBehaviour {
	[Category("Drops")]
	public class CheckWorldVariableValue : ConditionTask{
		public BBParameter<string> worldVariableName;
		public ParadoxNotion.CompareMethod comapare;
		public BBParameter<int> valueA;
		int worldVariable;
		protected override bool OnCheck() {
			worldVariable = WorldVariableTracker.GetWorldVariable (worldVariableName.value).CurrentIntValue;
			// The world value is the left operand and valueA the right, so Greater means world
			// value above valueA.
			return OperationTools.Compare (worldVariable, valueA.value, comapare);
		}
	}
}
