// Stand-in for the NodeCanvas add-on (NodeCanvas.Framework): blackboard parameters and the action and condition tasks a graph runs on an agent.
using System.Collections;
using UnityEngine;

namespace NodeCanvas.Framework
{
	public class BBParameter<T>
	{
		public T value;

		public static implicit operator BBParameter<T>(T value)
		{
			return new BBParameter<T> { value = value };
		}
	}

	public enum Status { Resting, Running, Success, Failure }

	public abstract class ActionTask
	{
		public Component ownerAgent { get; private set; }
		public Status status { get; private set; }

		// What a graph calls: runs the action on the agent; Running until it calls EndAction.
		public Status Execute(Component agent)
		{
			ownerAgent = agent;
			status = Status.Running;
			OnExecute();
			return status;
		}

		protected abstract void OnExecute();

		protected void EndAction(bool success)
		{
			status = success ? Status.Success : Status.Failure;
		}

		// Coroutines run on the agent's graph owner.
		protected Coroutine StartCoroutine(IEnumerator routine)
		{
			return ownerAgent.GetComponent<GraphOwner>().StartCoroutine(routine);
		}
	}

	public abstract class ActionTask<T> : ActionTask where T : Component
	{
		public T agent { get { return ownerAgent as T; } }
	}

	public abstract class ConditionTask
	{
		// What a graph calls to test the condition.
		public bool Check()
		{
			return OnCheck();
		}

		protected abstract bool OnCheck();
	}
}

// Imported by the files but unused; a namespace only reaches another assembly with a type in it.
namespace NodeCanvas.Tasks { class Imported { } }

namespace NodeCanvas.BehaviourTrees { class Imported { } }
