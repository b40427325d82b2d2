/*
 * Component that, through Init, randomly flags whether a drop is a bullet.
 */
using UnityEngine;
using System;
using DarkTonic.CoreGameKit;
using UnityMonoDebugHelper;


public class DropsController : MonoBehaviour
{
	public bool isBullet;

	public DropsController ()
	{
		
	}
	void OnSpawned()
	{
        
    }
    void CheckDropsToSpawn()
    {
		
		// The integer Range excludes 100, so rolls 51 to 99 set isBullet: 49 of 100 outcomes.
		int randomDrops = UnityEngine.Random.Range(0,100);
		isBullet = randomDrops > 50;


    }
    public void Init()
    {
        CheckDropsToSpawn();
    }
    public void DropCoin()
    {
    }
}
