/*
 * Builds the level-select screen from the active MadLevelConfiguration. Generate replaces any
 * earlier icons with one MadLevelIcon child per level, in configuration order. GetIcon then finds
 * one of them by level name.
 */
using System.Collections.Generic;
using UnityEngine;
using MadLevelManager;

namespace GarleLin
{
	/// <summary>
	/// Level select layout: one icon per level of the active configuration.
	/// </summary>
	public class MadLayout : MonoBehaviour
	{
		public const string FreshCompletedLevelProperty = "Fresh_Completed_Level";
		public const string FreshUnlockedLevelProperty = "Fresh_Unlocked_Level";

		private List<MadLevelIcon> icons = new List<MadLevelIcon>();

		/// <summary>
		/// The active layout on screen.
		/// </summary>
		public static MadLayout currentLayout
		{
			// Searches the scene on every read and gives null when no MadLayout is loaded.
			get { return FindObjectOfType<MadLayout>(); }
		}

		public MadLevelIcon GetIcon (string levelName)
		{
			// Null if Generate has made no icon with that level name.
			return icons.Find(x => x.levelName == levelName);
		}

		public void Generate ()
		{
			foreach (MadLevelIcon icon in icons)
				Destroy(icon.gameObject);
			icons.Clear();

			foreach (MadLevelConfiguration.Level level in MadLevelConfiguration.GetActive().levels)
			{
				MadLevelIcon icon = new GameObject(level.name).AddComponent<MadLevelIcon>();
				icon.levelName = level.name;
				icon.transform.SetParent(transform, false);
				icons.Add(icon);
			}
		}
	}
}
