/*
 * Unity component whose Start and Update methods do nothing at all.
 */
using DarkTonic.CoreGameKit;
using UnityEngine;

public class ContinuePopups : MonoBehaviour 
{

	void Start () 
	{
	}

    void Update()
    {
        
    }
}
