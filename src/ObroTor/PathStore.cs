/*
 * Loads the shared path table once, lazily, and answers road lookups from it. The first access to
 * Inst reads Fishing2ApiConfig.Instance.gameData.FishPath, so game data must be assigned before
 * then. The text has every backslash removed and is deserialised into a PathConfig.
 */
using UnityEngine;
using System;
using Newtonsoft.Json;
using PathConfig = CytaLor.PathConfig;
using PathListStore = CytaLor.PathListStore;

namespace ObroTor
{
	public class PathStore
	{
		public PathConfig pathConfig;
		private static PathStore _inst;

		PathStore(){
			if (pathConfig == null) {
				string path = Fishing2ApiConfig.Instance.gameData.FishPath.Replace("\\", string.Empty);
				ReadPathtCfg (path);
			}
		}

		public static PathStore Inst{
			get {
				if (_inst == null) {
					_inst = new PathStore();
				}
				return _inst;
			}
		}

		private void ReadPathtCfg(string text){
			pathConfig = JsonConvert.DeserializeObject<PathConfig>(text);
		}

		public int[] GetPathByRoadId(int roadId){

            string _roadId = roadId.ToString();

            // Unknown road ids fall back to road 301 instead of failing.
            if (!pathConfig.listRoad.ContainsKey(_roadId))
            {
                roadId = 301;
                _roadId = roadId.ToString();
            }

            PathListStore pathListStore = pathConfig.listRoad[_roadId];
			// Copies the road's path ids into a new array, so callers can change the array without
			// affecting the table.
			int[] target = new int[pathListStore.listRoad.Count];
			for (var i = 0; i < pathListStore.listRoad.Count ; i++) {
				target[i] =  pathListStore.listRoad [i];
			}
			return target;
		}
	}
}
