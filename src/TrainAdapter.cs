/*
 * Forwards an event name to every NodeCanvas graph as a global event; OnAnimationFinished does
 * nothing.
 */
using NodeCanvas.Framework;
using UnityEngine;
using DarkTonic.MasterAudio;
using DarkTonic.CoreGameKit;
using com.ootii.Messages;

public class TrainAdapter : MonoBehaviour {

    public void OnAnimationFinished()
    {
        
    }

    public void SendGlobalEvent(string eventName)
    {
        GraphOwner.SendGlobalEvent(eventName);
    }
}
