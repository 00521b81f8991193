/*
 * Unity texture entry type that adds nothing to TextureData;
 * UnityTextureAtlasData.GenerateTextureData creates it.
 */
using UnityEngine;

namespace DragonBones
{
    public class UnityTextureData : TextureData
    {
        public UnityTextureData()
        {
        }
    }
}
