/*
 * Component with one public method, ShowRestartNotification, whose body is empty.
 */
using UnityEngine;

public class NotificationPopup : MonoBehaviour {

    public void ShowRestartNotification()
    {
    }
}
