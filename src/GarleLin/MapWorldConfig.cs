using MadLevelManager;
using SIS;

namespace GarleLin
{
	/// <summary>
	/// A world of the map and the blocker in front of it. The blocker state is kept in the profile,
	/// so it lasts across map loads.
	/// </summary>
	[System.Serializable]
	public class MapWorldConfig
	{
		public string groupName;
		public string levelName;
		public int price;

		public string BlockerState
		{
			get { return MadLevelProfile.GetProfileString("Blocker_" + groupName); }
			set { MadLevelProfile.SetProfileString("Blocker_" + groupName, value); }
		}

		public bool IsBlocked
		{
			get { return BlockerState != "Unblocked"; }
		}

		// Enough coins in the stored fund to pay the price.
		public bool CanPurchase
		{
			get { return DBManager.GetFunds("coins") >= price; }
		}

		// The player has reached the blocker (it is active) and can pay for it now.
		public bool CanUnlockNow
		{
			get { return BlockerState == "Active" && CanPurchase; }
		}

		public string GetPurchaseLevelMessage ()
		{
			return "Purchase " + levelName + " for " + price + " coins?";
		}

		public string GetUnlockLevelMessage ()
		{
			return "Unlock " + levelName + " now for " + price + " coins?";
		}
	}
}
