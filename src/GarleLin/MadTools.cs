/*
 * Find the last level, in configuration order, that the player's profile marks completed or, for
 * the second lookup, not locked; FindLast gives the default value when no level matches.
 */
using MadLevelManager;

namespace GarleLin
{
	/// <summary>
	/// Lookups over the active level configuration.
	/// </summary>
	public static class MadTools
	{
		public static MadLevelConfiguration.Level GetLastCompletedLevel ()
		{
			return MadLevelConfiguration.GetActive().levels.FindLast(x => MadLevelProfile.IsCompleted(x.name));
		}

		public static MadLevelConfiguration.Level GetLastUnlockedLevel ()
		{
			return MadLevelConfiguration.GetActive().levels.FindLast(x => !MadLevelProfile.IsLocked(x.name));
		}
	}
}
