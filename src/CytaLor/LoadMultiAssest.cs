using System;
using System.Collections;
using UnityEngine;

namespace CytaLor
{
    /// <summary>
    /// Loads the game's parts from asset bundles: each asset name with its bundle, instantiated into
    /// the scene (the copy puts itself in place through its ImportToParentHelper).
    /// </summary>
    public class LoadMultiAssest : MonoBehaviour
    {
        public string[] assetBundleNameArray;
        public string[] assetNameArray;

        /// <summary>Loads every asset of the list, then calls onSuccess.</summary>
        public void StartLoad(Action onSuccess)
        {
            StartCoroutine(LoadAll(onSuccess));
        }

        IEnumerator LoadAll(Action onSuccess)
        {
            for (int i = 0; i < assetNameArray.Length; i++)
            {
                yield return InstantiateGameObjectAsync(assetBundleNameArray[i], assetNameArray[i], true, null);
            }
            if (onSuccess != null)
            {
                onSuccess();
            }
        }

        public IEnumerator InstantiateGameObjectAsync(string assetBundleName, string assetName, bool isActive, Action onLoaded)
        {
            string url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.AssetBundleUrl + AssetBundleManager.UrlGameAsset() + assetBundleName;
            yield return StartCoroutine(AssetBundleManager.DownloadAssetBundle(url, default(Hash128)));
            AssetBundle bundle = AssetBundleManager.GetAssetBundle(url);
            if (bundle != null)
            {
                GameObject prefab = bundle.LoadAsset<GameObject>(assetName);
                if (prefab != null)
                {
                    GameObject go = Instantiate(prefab);
                    go.name = assetName;
                    go.SetActive(isActive);
                }
            }
            if (onLoaded != null)
            {
                onLoaded();
            }
        }
    }
}
