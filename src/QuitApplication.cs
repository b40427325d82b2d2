/*
 * While the flag set through IAPWindow is true, each OnApplicationPause call quits the app,
 * whether it reports pausing or resuming.
 */
using UnityEngine;

public class QuitApplication : MonoBehaviour {

    public bool isIAPWindow = false;
    void OnApplicationPause(bool isPaused)
    {
        if (isIAPWindow)
        {
            Debug.Log("OnApplicationPause Quit");
            Application.Quit();
        }
    }

    public void IAPWindow(bool isIAPwindow)
    {
        isIAPWindow = isIAPwindow;
    }
}
