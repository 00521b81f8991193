using UnityEngine;

namespace CytaLor
{
    /// <summary>Converts between the design size (Config.TARGET_WIDTH x TARGET_HEIGHT) and this screen.</summary>
    public static class Converter
    {
        /// <summary>A screen length in design units, or (isToDesign false) a design length on the screen.</summary>
        public static float ConvertFollowScaleX(float value, bool isToDesign = true)
        {
            return isToDesign ? value / Constant.scaleX : value * Constant.scaleX;
        }

        public static float ConvertFollowScaleY(float value, bool isToDesign = true)
        {
            return isToDesign ? value / Constant.scaleY : value * Constant.scaleY;
        }

        public static Vector2 ConvertPointFollowScale(Vector2 point)
        {
            return new Vector2(point.x * Constant.scaleX, point.y * Constant.scaleY);
        }

        /// <summary>A design size scaled by the screen's width alone, so it keeps its shape.</summary>
        public static Vector2 ScaleFollowWidth(float width, float height)
        {
            return new Vector2(width * Constant.scaleX, height * Constant.scaleX);
        }
    }
}
