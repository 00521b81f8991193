/*
 * Lists easing curve kinds grouped as in, out and in-out variants per family; only LINEAR has an
 * explicit value, and the rest count up from it.
 */
namespace ObroTor
{
    public enum EASE_TYPE
    {
        LINEAR = 0,
        EASE_IN_SINE,
        EASE_OUT_SINE,
        EASE_IN_OUT_SINE,
        EASE_IN_QUAD,
        EASE_OUT_QUAD,
        EASE_IN_OUT_QUAD,
        EASE_IN_CUBIC,
        EASE_OUT_CUBIC,
        EASE_IN_OUT_CUBIC,
        EASE_IN_QUART,
        EASE_OUT_QUART,
        EASE_IN_OUT_QUART,
        EASE_IN_QUINT,
        EASE_OUT_QUINT,
        EASE_IN_OUT_QUINT,
        EASE_IN_EXPO,
        EASE_OUT_EXPO,
        EASE_IN_OUT_EXPO,
        EASE_IN_CIRC,
        EASE_OUT_CIRC,
        EASE_IN_OUT_CIRC,
        EASE_IN_ELASTIC,
        EASE_OUT_ELASTIC,
        EASE_IN_OUT_ELASTIC,
        EASE_IN_BACK,
        EASE_OUT_BACK,
        EASE_IN_OUT_BACK,
        EASE_IN_BOUNCE,
        EASE_OUT_BOUNCE,
        EASE_IN_OUT_BOUNCE,
        /// <summary>
        /// ANIMATION_CURVE is 31, counted up from LINEAR = 0; inserting a member above it shifts
        /// this value and every later one.
        /// </summary>
        ANIMATION_CURVE,
        EASE_IN_STRONG,
        EASE_OUT_STRONG,
        EASE_IN_OUT_STRONG
    }
}
