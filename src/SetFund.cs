/*
 * Copies the current Coins world variable into DBManager's coins fund.
 */
using UnityEngine;
using DarkTonic.CoreGameKit;
using SIS;

public class SetFund : MonoBehaviour 
{
    public void SetCoinsFund()
    {     
        DBManager.SetFunds("coins",WorldVariableTracker.GetWorldVariable("Coins").CurrentIntValue);
    }
}
