/*
 * Component that turns off multi-touch input when it starts.
 */
using UnityEngine;
using HutongGames.PlayMaker;
public class EasyTouchAdapter : MonoBehaviour {

	public EasyTouchAdapter() {}


	void Start () {
		Input.multiTouchEnabled = false;
	}

	void Update()
	{
	}
}
