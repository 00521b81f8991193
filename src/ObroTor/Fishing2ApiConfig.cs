/*
 * Lazily created single holder for the API address set and the game data, both null until
 * assigned; the private setter ignores writes, so Instance always returns the first object.
 */
using UnityEngine;

namespace ObroTor
{
	public class Fishing2ApiConfig 
	{
		public APIUrlConfig apiUrlConfig;
		public GameDataConfig gameData;

		private static Fishing2ApiConfig instance;
		
		public static Fishing2ApiConfig Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new Fishing2ApiConfig();
				}
				return instance;
			}
			private set {}
		}

		public Fishing2ApiConfig()
		{

		}
	}
}
