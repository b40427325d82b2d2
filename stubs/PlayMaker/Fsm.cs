// Stand-in for the PlayMaker add-on (HutongGames.PlayMaker): a state machine of one action per state, moved on by named events.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public class Fsm
	{
		// The transitions the scene gives: event name to the action of the next state.
		public Dictionary<string, FsmStateAction> transitions = new Dictionary<string, FsmStateAction>();
		// Every event the states fired, in order.
		public List<string> events = new List<string>();
		public FsmStateAction ActiveAction { get; private set; }

		public void Enter(FsmStateAction action)
		{
			if (ActiveAction != null)
				ActiveAction.OnExit();
			ActiveAction = action;
			action.Fsm = this;
			action.Finished = false;
			action.OnEnter();
		}

		public void Event(FsmEvent fsmEvent)
		{
			if (fsmEvent == null)
				return;
			events.Add(fsmEvent.Name);
			FsmStateAction next;
			if (transitions.TryGetValue(fsmEvent.Name, out next))
				Enter(next);
		}
	}

	public abstract class FsmStateAction
	{
		public Fsm Fsm { get; set; }
		public bool Finished { get; set; }

		public virtual void OnEnter() { }

		public virtual void OnExit() { }

		public void Finish()
		{
			Finished = true;
		}
	}

	public class FsmEvent
	{
		public string Name { get; private set; }

		public FsmEvent(string name)
		{
			Name = name;
		}
	}

	public class FsmGameObject
	{
		public GameObject Value { get; set; }
	}

	public class FsmString
	{
		public string Value { get; set; }
	}

	public class FsmInt
	{
		public int Value { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ActionCategoryAttribute : Attribute
	{
		public ActionCategoryAttribute(string category) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RequiredFieldAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class CheckForComponentAttribute : Attribute
	{
		public CheckForComponentAttribute(Type type) { }
	}
}

// Imported by the files but unused; a namespace only reaches another assembly with a type in it.
namespace HutongGames.PlayMaker.Actions { class Imported { } }
