using Newtonsoft.Json;

namespace CytaLor
{
    /// <summary>
    /// The fish paths, read once from the game data's FishPath (backslashes stripped): a path's
    /// points by path id, and the paths of a road by road id.
    /// </summary>
    public class PathStore
    {
        private static PathStore instance;

        public PathConfig pathCfg;

        PathStore()
        {
            string path = FishHunterApiConfig.Instance.gameData.FishPath.Replace("\\", string.Empty);
            pathCfg = JsonConvert.DeserializeObject<PathConfig>(path);
        }

        public static PathStore GetInstance()
        {
            if (instance == null)
            {
                instance = new PathStore();
            }
            return instance;
        }

        /// <summary>The path ids of a road (a copy); an unknown road falls back to road 301.</summary>
        public int[] GetPathNormal(int roadId)
        {
            string key = roadId.ToString();
            if (!pathCfg.listRoad.ContainsKey(key))
            {
                key = "301";
            }
            return pathCfg.listRoad[key].listRoad.ToArray();
        }
    }
}
