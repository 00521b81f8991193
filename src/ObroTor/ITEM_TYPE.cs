/*
 * Item kinds; NONE is zero, so unset fields default to it.
 */
namespace ObroTor {
public enum ITEM_TYPE
{
    NONE = 0,   
    TARGET = 1,
    FROZEN = 2
}
}
