/*
 * Gathers one-line forwarding methods that pass an event name on to a NodeCanvas graph, the ootii
 * MessageDispatcher or MasterAudio. Two more methods log a purchase count to Firebase Analytics.
 * The only state kept here is the serialized graph owner that SendFSMEventowner uses.
 */
using UnityEngine;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DarkTonic.CoreGameKit;
using com.ootii.Messages;
using NodeCanvas.Framework;
using Facebook.Unity;
using SA.AndroidNative.Firebase;

public class MessageEventDispatcher : MonoBehaviour
{
    [SerializeField]
    public GraphOwner owner;
    public void SendFSMEvent(string eventName) 
	{
        // Looks the GameFlow object up by name on every call; if no object has that name, the
        // GetComponent call fails.
        GameObject gameFlow = GameObject.Find("GameFlow");
        gameFlow.GetComponent<GraphOwner>().SendEvent(eventName);

    }

    public void SendFSMGlobalEvent(string eventName) 
	{
        GraphOwner.SendGlobalEvent(eventName);      
    }

    public void SendMessageDispathcer(string eventName)
    {
        MessageDispatcher.SendMessage(eventName);
    }

    public void SendMessageDispathcer(string eventName, string message)
    {
        // Sends with this object as sender, the message string as data and a delay of 0.
        MessageDispatcher.SendMessage(gameObject,eventName, message, 0);
    }

    public void SendFSMEventowner(string eventName)
    {
        owner.SendEvent(eventName);
    }

    public void PlayAudioEvent(string eventName) 
	{
        MasterAudio.PlaySound(eventName); 
    }

    public void FireCustomEventSound(string eventName) 
	{
        MasterAudio.FireCustomEvent (eventName,transform, true);
    }

	public void FireEventNumberOfAmmo()
	{
		// Reads the current world variable and logs it as the event's single Ammo parameter; the
		// grenade method below follows the same steps.
		int num = WorldVariableTracker.GetWorldVariable ("NumberOfAmmo").CurrentIntValue;
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add("Ammo", num);
		SA.AndroidNative.Firebase.Analytics.LogEvent("Number_of_times_user_bought_Ammo", parameters);
	}

	public void FireEventNumberOfGrenade()
	{
		int num = WorldVariableTracker.GetWorldVariable ("NumberOfGrenade").CurrentIntValue;
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add("Grenades", num);
		SA.AndroidNative.Firebase.Analytics.LogEvent("Number_of_times_user_bought_Grenades", parameters);
	}
}
