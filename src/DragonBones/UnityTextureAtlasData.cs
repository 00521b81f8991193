/*
 * Wraps atlas data for Unity by holding a Material, and supplies UnityTextureData entries borrowed
 * through BaseObject.BorrowObject whenever GenerateTextureData is called.
 */
using UnityEngine;

namespace DragonBones
{
    public class UnityTextureAtlasData : TextureAtlasData
    {
       public Material texture;

        public UnityTextureAtlasData()
        {
        }

        protected override void _onClear()
        {
            base._onClear();

            if (texture != null)
            {
            }
            // Dropping the Material after the base clear leaves the cleared object holding no
            // reference to it.
            texture = null;
        }

        public override TextureData GenerateTextureData()
        {
            return BaseObject.BorrowObject<UnityTextureData>();
        }
    }
}
