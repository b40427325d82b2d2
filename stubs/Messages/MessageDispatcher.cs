// Stand-in for the ootii message dispatcher (com.ootii.Messages): named messages to listeners, at once or after game time.
using System.Collections.Generic;
using UnityEngine;

namespace com.ootii.Messages
{
	public interface IMessage
	{
		string Type { get; }
		object Sender { get; }
		string Filter { get; }
		object Data { get; }
		float Delay { get; }
	}

	public delegate void MessageHandler(IMessage rMessage);

	public static class MessageDispatcher
	{
		class Message : IMessage
		{
			public string Type { get; set; }
			public object Sender { get; set; }
			public string Filter { get; set; }
			public object Data { get; set; }
			public float Delay { get; set; }
			public float due;
		}

		// Delivers the delayed messages from its own Update, in game time.
		class Runner : MonoBehaviour
		{
			void Update()
			{
				var now = pending.FindAll(m => m.due <= Time.time);
				pending.RemoveAll(m => m.due <= Time.time);
				foreach (var m in now)
					Deliver(m);
			}
		}

		static Dictionary<string, List<MessageHandler>> listeners = new Dictionary<string, List<MessageHandler>>();
		static List<Message> pending = new List<Message>();
		static Runner runner;

		static MessageDispatcher()
		{
			Engine.Resetting += () => { listeners.Clear(); pending.Clear(); };
		}

		/// <summary>
		/// rImmediate is ignored and adds take effect at once; the real dispatcher defers
		/// non-immediate changes to its next update.
		/// </summary>
		public static void AddListener(string rMessageType, MessageHandler rHandler, bool rImmediate = false)
		{
			if (!listeners.ContainsKey(rMessageType))
				listeners[rMessageType] = new List<MessageHandler>();
			listeners[rMessageType].Add(rHandler);
		}

		public static void RemoveListener(string rMessageType, MessageHandler rHandler, bool rImmediate = false)
		{
			if (listeners.ContainsKey(rMessageType))
				listeners[rMessageType].Remove(rHandler);
		}

		public static void SendMessage(string rType, float rDelay = 0f)
		{
			Send(new Message { Type = rType, Delay = rDelay });
		}

		public static void SendMessage(object rSender, string rType, object rData, float rDelay)
		{
			Send(new Message { Sender = rSender, Type = rType, Data = rData, Delay = rDelay });
		}

		public static void SendMessage(string rType, string rFilter, object rData, float rDelay)
		{
			Send(new Message { Type = rType, Filter = rFilter, Data = rData, Delay = rDelay });
		}

		public static void SendMessageData(string rType, object rData, float rDelay = 0f)
		{
			Send(new Message { Type = rType, Data = rData, Delay = rDelay });
		}

		static void Send(Message m)
		{
			if (m.Delay <= 0f) {
				Deliver(m);
				return;
			}
			if (!runner)
				runner = new GameObject("[Messages]").AddComponent<Runner>();
			m.due = Time.time + m.Delay;
			pending.Add(m);
		}

		// A listener removed while the message is out (by itself or another) is not called after that.
		static void Deliver(Message m)
		{
			List<MessageHandler> list;
			// Filter is never read, so every listener of the type is called; the real dispatcher
			// uses it to pick recipients.
			if (!listeners.TryGetValue(m.Type, out list))
				return;
			foreach (var handler in list.ToArray())
				if (list.Contains(handler))
					handler(m);
		}
	}
}
