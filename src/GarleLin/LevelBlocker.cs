using UnityEngine;

namespace GarleLin
{
	/// <summary>
	/// Blocker in front of a world of the map.
	/// </summary>
	public class LevelBlocker : MonoBehaviour
	{
		public MapWorldConfig config;

		public void SetUnblocked ()
		{
			config.BlockerState = "Unblocked";
		}

		public void SetBlocked ()
		{
			config.BlockerState = "Blocked";
		}

		public void SetActive ()
		{
			config.BlockerState = "Active";
		}
	}
}
