/*
 * Component whose Start and Update are empty, so it does nothing.
 */
using com.ootii.Messages;
using DarkTonic.CoreGameKit;
using UnityEngine;

public class DropsAdapter : MonoBehaviour {
	
	void Start()
	{
		
	}

	void Update()
	{

	}
}
