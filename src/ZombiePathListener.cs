/*
 * Chooses a zombie's path from its door flags and pauses or resumes its movement along that path.
 * CheckDoor picks a random path index and hands it to the PathSwitcher. OnPause and OnResume
 * messages set isGamePause, switch EventSounds off or on, and pause or resume the PathSwitcher's
 * move. Each frame, once the level is over while the game is paused, the move is paused again.
 */
using UnityEngine;
using com.ootii.Messages;

using DarkTonic.MasterAudio;
using DG.Tweening;
using DarkTonic.CoreGameKit;

public class ZombiePathListener : MonoBehaviour 
{
    public PathSwitcher pathswither;
    public int randomSpline;

    public bool firstDoor;
    public bool secondDoor;
    public bool bothDoor;

    private bool isGamePause;
    private void OnEnable()
    {
        MessageDispatcher.AddListener("OnPause", Pause);
        MessageDispatcher.AddListener("OnResume", Resume);
        // Sounds are turned back on here because Pause turns them off and OnDisable leaves them
        // off, so a zombie disabled while paused would otherwise stay silent.
        GetComponent<EventSounds>().enabled = true;
    }

    private void OnDisable()
    {
        MessageDispatcher.RemoveListener("OnPause", Pause);
        MessageDispatcher.RemoveListener("OnResume", Resume);
    }

    private void OnDestroy()
    {
        MessageDispatcher.RemoveListener("OnPause", Pause);
        MessageDispatcher.RemoveListener("OnResume", Resume);
    }

    public void Update()
    {
        OnUpdateIsGameOver();
    }

    private void OnUpdateIsGameOver()
    {
        if (!LevelSettings.IsGameOver)
        {
            return;
        }
        if (!isGamePause)
        {
            return;
        }
        PauseZombie();
    }

    public void CheckDoor()
    {
        // bothDoor wins over the other flags. With both single-door flags set, or neither, no path
        // is picked and randomSpline keeps its last value.
        if (bothDoor)
        {
            Random.seed = (int)System.DateTime.Now.Ticks;
            // The int overload of Random.Range excludes its upper bound, so with three paths the
            // index is 0, 1 or 2.
            randomSpline = Random.Range(0, pathswither.allDoorsPath.Count);
            pathswither.AllDoordsPath(randomSpline);
        }
        else if (firstDoor && !secondDoor)
        {
            Random.seed = (int)System.DateTime.Now.Ticks;
            randomSpline = Random.Range(0, pathswither.firstDoorPath.Count);
            pathswither.FirstDoorPath(randomSpline);
        }
        else if (!firstDoor && secondDoor)
        {
            Random.seed = (int)System.DateTime.Now.Ticks;
            randomSpline = Random.Range(0, pathswither.secondDoorPath.Count);
            pathswither.SecondDoorPath(randomSpline);
        }
    }

    public void Resume(IMessage message)
    {
        isGamePause = false;
        GetComponent<EventSounds>().enabled = true;
        ResumeZombie();
    }

    public void Pause(IMessage message)
    {
        isGamePause = true;
        GetComponent<EventSounds>().enabled = false;
        PauseZombie();
    }

    public void PauseZombie()
    {
        if(pathswither == null)
        {
            return;
        }
        pathswither.move.Pause();
    }

    public void ResumeZombie()
    {
        if(pathswither == null)
        {
            return;
        }
        pathswither.move.Resume();
    }
}
