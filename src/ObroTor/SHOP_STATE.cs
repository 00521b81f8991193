/*
 * Shop states; NONE is zero and the default of unset fields.
 */
namespace ObroTor {
public enum SHOP_STATE
{
    NONE = 0,

	CHANGE_GEM = 1,

	CHANGE_NORMELOR = 2,

    VIEWER = 3,

}
}
