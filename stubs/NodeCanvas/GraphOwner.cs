// Stand-in for the NodeCanvas add-on (NodeCanvas.Framework): a graph owner whose plainest graph runs the actions bound to each event it receives.
using System.Collections.Generic;
using UnityEngine;

namespace NodeCanvas.Framework
{
	public class GraphOwner : MonoBehaviour
	{
		[System.Serializable]
		public class EventAction
		{
			public string eventName;
			public ActionTask action;
		}

		// The graph the scene gives: on eventName, run action with this owner as the agent.
		public List<EventAction> graph = new List<EventAction>();
		// Every event sent to this owner, run or not.
		public List<string> receivedEvents = new List<string>();
		public bool isPaused { get; private set; }

		public void SendEvent(string eventName)
		{
			receivedEvents.Add(eventName);
			if (isPaused || !isActiveAndEnabled)
				return;
			foreach (var entry in graph.ToArray())
				if (entry.eventName == eventName)
					entry.action.Execute(this);
		}

		public static void SendGlobalEvent(string eventName)
		{
			foreach (var owner in FindObjectsOfType<GraphOwner>())
				owner.SendEvent(eventName);
		}

		public void PauseBehaviour()
		{
			isPaused = true;
		}

		public void StartBehaviour()
		{
			isPaused = false;
		}
	}
}
