using UnityEngine;

namespace ObroTor
{
    public class LoadResource : BSingleton<LoadResource>
    {

        /// <summary>
        /// Every load reads GameAssetBundle, which ObroTorMainApplication.Start sets. Loads
        /// made before then have no bundle.
        /// </summary>
        public T Load<T>(string url) where T : Object
        {
            return ObroTorMainApplication.getInst().GameAssetBundle.
                       LoadAsset<T>(url);
        }

        public Object[] LoadAll(string url)
        {
            // Returns the asset together with its sub-assets.
            return ObroTorMainApplication.getInst().GameAssetBundle.
                        LoadAssetWithSubAssets(url);
        }

        public AudioClip[] LoadAllAssetsAtPath(string path)
        {
            return ObroTorMainApplication.getInst().GameAssetBundle.
                        LoadAllAssets<AudioClip>();
        }
    }
}
