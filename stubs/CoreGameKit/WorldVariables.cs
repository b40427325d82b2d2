// Stand-in for Core GameKit's world variables (DarkTonic.CoreGameKit): named int/float values with limits, declared by the scene.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.CoreGameKit
{
	public static class WorldVariableTracker
	{
		static readonly Dictionary<string, WorldVariable> variables = new Dictionary<string, WorldVariable>();

		static WorldVariableTracker()
		{
			Engine.Resetting += () => { variables.Clear(); IsInitializing = false; };
		}

		public static bool IsInitializing { get; private set; }

		// Host call: declares an int variable and applies its starting value (listeners hear it while IsInitializing).
		public static WorldVariable Declare(string name, int value, int min = int.MinValue, int max = int.MaxValue)
		{
			return Declare(name, false, value, min, max);
		}

		public static WorldVariable Declare(string name, float value, float min = float.MinValue, float max = float.MaxValue)
		{
			return Declare(name, true, value, min, max);
		}

		static WorldVariable Declare(string name, bool isFloat, double value, double min, double max)
		{
			var variable = new WorldVariable(name, isFloat, min, max);
			variables[name] = variable;
			IsInitializing = true;
			try {
				variable.SetIfAllowed(value);
			} finally {
				IsInitializing = false;
			}
			return variable;
		}

		public static WorldVariable GetWorldVariable(string name)
		{
			WorldVariable variable;
			if (variables.TryGetValue(name, out variable)) {
				return variable;
			}
			Debug.LogError("No World Variable named '" + name + "' was declared.");
			return null;
		}
	}

	public class WorldVariable
	{
		public readonly string name;
		readonly bool isFloat;
		readonly double min, max;
		double value;

		public WorldVariable(string name, bool isFloat, double min, double max)
		{
			this.name = name;
			this.isFloat = isFloat;
			this.min = min;
			this.max = max;
		}

		public int CurrentIntValue { get { return (int)value; } }

		public float CurrentFloatValue { get { return (float)value; } }

		public void SetIntValueIfAllowed(int newValue)
		{
			SetIfAllowed(newValue);
		}

		public void SetFloatValueIfAllowed(float newValue)
		{
			SetIfAllowed(newValue);
		}

		internal void SetIfAllowed(double newValue)
		{
			if (newValue < min || newValue > max) {
				return;
			}
			double old = value;
			value = newValue;
			foreach (var listener in Object.FindObjectsOfType<WorldVariableListener>()) {
				if (!listener.isActiveAndEnabled || listener.variableName != name) {
					continue;
				}
				if (isFloat) {
					listener.UpdateFloatValue((float)newValue, (float)old);
				} else {
					listener.UpdateValue((int)newValue, (int)old);
				}
			}
		}
	}

	public class WorldVariableListener : MonoBehaviour
	{
		public string variableName;

		public virtual void UpdateValue(int newValue, int oldVal) { }

		public virtual void UpdateFloatValue(float newValue, float oldVal) { }
	}

	// What a Killable hands its listener before applying it: add amount to the named variable.
	public class WorldVariableModifier
	{
		public string variableName;
		public int amount;

		public WorldVariableModifier(string variableName, int amount)
		{
			this.variableName = variableName;
			this.amount = amount;
		}

		internal void Apply()
		{
			var variable = WorldVariableTracker.GetWorldVariable(variableName);
			if (variable != null) {
				variable.SetIfAllowed(variable.CurrentFloatValue + amount);
			}
		}
	}
}
