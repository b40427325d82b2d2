/*
 * Pauses the game when Unity's application focus callback fires during an active round, and undoes
 * the pause when resume or main-menu messages arrive. The OnGameBegin message arms it. The focus
 * handler stops on the first blocking condition, then pauses the state graph and the audio mixer,
 * sends OnPause, runs the inspector event and stops scaled time. HomeResume and MainMenu both
 * restart everything, but MainMenu also blocks further pauses until the next OnGameBegin.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using DarkTonic.CoreGameKit;
using UnityEngine.Events;
using com.ootii.Messages;
using NodeCanvas.Framework;

public class AndroidHomeButton : MonoBehaviour {

	public GraphOwner fsm;
	public UnityEvent onApplicationPause;
	public UnityEvent onApplicationFocus;
	public UnityEvent onResume;
	private bool isGameBegin;
	/// <summary>
	/// Set when a pause is applied and cleared by either resume path, so a second focus event
	/// cannot pause again.
	/// </summary>
	private bool isAlreadyShown;
	private bool isReturnToMainMenu;


	void OnEnable()
	{
		MessageDispatcher.AddListener("OnHomeResume", HomeResume);
		MessageDispatcher.AddListener("OnMainMenu", MainMenu);
		MessageDispatcher.AddListener("OnGameBegin", GameBegin);
	}

	void OnDisable()
	{
		MessageDispatcher.RemoveListener("OnHomeResume", HomeResume);
		MessageDispatcher.RemoveListener("OnMainMenu", MainMenu);
		MessageDispatcher.RemoveListener("OnGameBegin", GameBegin);
	}

	void OnDestroy()
	{
		MessageDispatcher.RemoveListener("OnHomeResume", HomeResume);
		MessageDispatcher.RemoveListener("OnMainMenu", MainMenu);
		MessageDispatcher.RemoveListener("OnGameBegin", GameBegin);
	}

	public void GameBegin(IMessage message)
	{
		isGameBegin = true;
		isReturnToMainMenu = false;
	}
	
	void OnApplicationFocus(bool isPaused){

		if(WorldVariableTracker.GetWorldVariable("ViewAds").CurrentIntValue == 1) {				
			return;
		}	
		if(LevelSettings.IsGameOver)
			return;
		if(!isGameBegin)
			return;
		if(isAlreadyShown)
            {
                return;
            }
        if(isReturnToMainMenu)
        {
            return;
        }
		// The pause branch runs only when the flag Unity passes to this callback is true.
		if(isPaused)
		{				
            fsm.PauseBehaviour();
			MasterAudio.PauseMixer();
			MessageDispatcher.SendMessage("OnPause", 0f);
			onApplicationFocus.Invoke();
			// Resume sets timeScale back to a fixed 1, not to a saved earlier value.
			Time.timeScale = 0;
			isAlreadyShown = true;
        }
	}

	public void HomeResume(IMessage message)
	{
		MessageDispatcher.SendMessage("OnResume", 0f);
		fsm.StartBehaviour();
		MasterAudio.UnpauseMixer();
		onResume.Invoke();
		Time.timeScale = 1;
		isAlreadyShown = false;
    }

	/// <summary>
	/// Unlike HomeResume, this sends no OnResume message.
	/// </summary>
	public void MainMenu(IMessage message)
	{
		isReturnToMainMenu = true;
		fsm.StartBehaviour();
		MasterAudio.UnpauseMixer();
		onResume.Invoke();
		Time.timeScale = 1;
		isAlreadyShown = false;
    }
}
