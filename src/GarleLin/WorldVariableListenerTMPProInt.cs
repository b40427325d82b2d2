/*
 * Shows an integer world variable as prefix plus value. Start reads the current value. While
 * enabled, the uppercased per-variable change message updates the text and raises onUpdated with
 * the old value first, then the new one.
 */
using UnityEngine;
using TMPro;
using DarkTonic.CoreGameKit;
using UnityEngine.Events;
using com.ootii.Messages;
using GarleLin;

namespace GarleLin
{
	public class WorldVariableListenerTMPProInt : MonoBehaviour
	{
		[SerializeField]
		private TextMeshProUGUI textMesh;

		[SerializeField]
		private string prefix;

		[SerializeField]
		private string variableName;

		[SerializeField]
		private bool isTween;

		[System.Serializable]
		public class UpdatedEvent:UnityEvent<int, int>{};
		public UpdatedEvent onUpdated;

		private void Start ()
		{
			UpdateText(WorldVariableTracker.GetWorldVariable(variableName).CurrentIntValue);
		}

		void OnEnable()
		{
			MessageDispatcher.AddListener("WORLD_VARIABLE_CHANGED_" + variableName.ToUpper(), OnMessageRecieved, true);
		}

		void OnDisable()
		{
			MessageDispatcher.RemoveListener("WORLD_VARIABLE_CHANGED_" + variableName.ToUpper(), OnMessageRecieved);
		}

	    void OnDestroy()
		{
			MessageDispatcher.RemoveListener("WORLD_VARIABLE_CHANGED_" + variableName.ToUpper(), OnMessageRecieved);
		}

		public void UpdateText (int value)
		{
			textMesh.text = prefix + value.ToString();
		}

		private void OnMessageRecieved(IMessage message) 
		{
			// The data must be WorldVariableData<int>, which is what WorldVariableDispatcher sends
			// for integer changes.
			var oldValue = ((WorldVariableData<int>)message.Data).oldValue;
			var newValue = ((WorldVariableData<int>)message.Data).newValue;

			if (onUpdated != null) onUpdated.Invoke(oldValue, newValue);

			// With isTween set, the text is not written here and is left to whatever handles
			// onUpdated.
			if (isTween) return;
			UpdateText(newValue);
		}
	}
}
