using System.Collections.Generic;

namespace GarleLin
{
	/// <summary>
	/// Map form of the level select layout, split into worlds.
	/// </summary>
	public class MadMapLayout : MadLayout
	{
		public MapConfig mapConfig = new MapConfig();

		[System.Serializable]
		public class MapConfig
		{
			public List<MapWorldConfig> worlds = new List<MapWorldConfig>();
		}
	}
}
