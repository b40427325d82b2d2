/*
 * Tracks the high score and reacts to a high-score message. On each ScoreCurrentCount event
 * outside initialization, a Score above HighScore is copied into HighScore, logged as an analytics
 * event with the score, and sets isHighScore. When an OnHighScore message is dispatched, a custom
 * sound event fires only if that flag was set during this component's life.
 */
using DarkTonic.CoreGameKit;
using UnityEngine;
using System.Collections.Generic;
using com.ootii.Messages;
using DarkTonic.MasterAudio;
using SA.AndroidNative.Firebase;

public class HighScoreListener : MonoBehaviour, ICgkEventReceiver {
	/// <summary>
	/// Set once a new high score is seen and not cleared by this code.
	/// </summary>
	private bool isHighScore;
	
	void OnEnable() {
		RegisterReceiver();
		// Listens on two channels, level custom events and the message dispatcher, and removes
		// both on disable and destroy.
		MessageDispatcher.AddListener("OnHighScore", OnHighScore);
	}

	void OnDisable() {
		UnregisterReceiver();
		MessageDispatcher.RemoveListener ("OnHighScore", OnHighScore);
	}

	void OnDestroy() {
		UnregisterReceiver();
		MessageDispatcher.RemoveListener ("OnHighScore", OnHighScore);
	}

	public void OnHighScore(IMessage message){
		if(isHighScore){
			MasterAudio.FireCustomEvent("TaasNgScore", transform, true);
		}
	}
	
	public virtual void CheckForIllegalCustomEvents() {}

	public virtual void ReceiveEvent(string customEventName, Vector3 eventOrigin)
	{
		if (customEventName == "ScoreCurrentCount")
		{
			if (WorldVariableTracker.IsInitializing) {
				// treats initial variables being set as silent
				return;
			}
			int score = WorldVariableTracker.GetWorldVariable("Score").CurrentIntValue;
			
			int hs = WorldVariableTracker.GetWorldVariable("HighScore").CurrentIntValue;
			
			// Strictly greater: matching the high score changes nothing, e.g. 500 against 500.
			if(score > hs){
				WorldVariableTracker.GetWorldVariable("HighScore").SetIntValueIfAllowed(score);
        		Dictionary<string, object> parameters = new Dictionary<string, object>();
				parameters.Add("Score", score);
				Analytics.LogEvent("HighScore",parameters);
				isHighScore = true;
			}
		}
	}

	public virtual bool SubscribesToEvent(string customEventName)
	{
		if (customEventName == "ScoreCurrentCount")
		{
			return true;
		}

		return false;
	}

	public virtual void RegisterReceiver()
	{
		LevelSettings.AddCustomEventReceiver(this, transform);
	}

	public virtual void UnregisterReceiver()
	{
		LevelSettings.RemoveCustomEventReceiver(this);
	}
	
}
