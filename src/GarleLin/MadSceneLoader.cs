using UnityEngine;
using MadLevelManager;

namespace GarleLin
{
	/// <summary>
	/// Loads a level through Mad Level Manager.
	/// </summary>
	public class MadSceneLoader : MonoBehaviour
	{
		public void LoadAsync (string levelName)
		{
			MadLevel.LoadLevelByName(levelName);
		}
	}
}
