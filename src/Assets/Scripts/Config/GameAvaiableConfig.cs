/*
 * Pairs game ids with an availability flag. GetAvaiableGame returns a hard-coded list of 23 such
 * pairs, with id 999 as the only entry set to false.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Config
{
	public class GameAvaiableConfig
	{
        public int GameId;
        public bool IsAvaiable;
		public GameAvaiableConfig(int gameId, bool isAvaiable)
		{
			GameId = gameId;
			IsAvaiable = isAvaiable;
		}
		/// <summary>
		/// The list is rebuilt on every call and is not sorted, so finding an id means scanning it.
		/// An id missing from the list has no entry at all, which is different from an entry whose
		/// IsAvaiable is false.
		/// </summary>
		public static List<GameAvaiableConfig> GetAvaiableGame()
		{
			List<GameAvaiableConfig> listGameConfig = new List<GameAvaiableConfig>();
			listGameConfig.Add(new GameAvaiableConfig(1, true));
			listGameConfig.Add(new GameAvaiableConfig(7, true));
			listGameConfig.Add(new GameAvaiableConfig(15, true));
			listGameConfig.Add(new GameAvaiableConfig(33, true));
			listGameConfig.Add(new GameAvaiableConfig(35, true));
			listGameConfig.Add(new GameAvaiableConfig(9, true));
			listGameConfig.Add(new GameAvaiableConfig(25, true));
			listGameConfig.Add(new GameAvaiableConfig(17, true));
			listGameConfig.Add(new GameAvaiableConfig(5, true));
			listGameConfig.Add(new GameAvaiableConfig(37, true));
			listGameConfig.Add(new GameAvaiableConfig(301, true));
			listGameConfig.Add(new GameAvaiableConfig(302, true));
			listGameConfig.Add(new GameAvaiableConfig(999, false));

			listGameConfig.Add(new GameAvaiableConfig(101, true));
			listGameConfig.Add(new GameAvaiableConfig(103, true));
			listGameConfig.Add(new GameAvaiableConfig(105, true));
			listGameConfig.Add(new GameAvaiableConfig(107, true));
			listGameConfig.Add(new GameAvaiableConfig(109, true));
			listGameConfig.Add(new GameAvaiableConfig(113, true));
			
			//game solo
			listGameConfig.Add(new GameAvaiableConfig(201, true));//tlmn 30s
			listGameConfig.Add(new GameAvaiableConfig(203, true));//sam 30s
			listGameConfig.Add(new GameAvaiableConfig(206, true));//phomDoBan 30s
			listGameConfig.Add(new GameAvaiableConfig(204, true));//xito 30s

			return listGameConfig;
		}
	}
}
