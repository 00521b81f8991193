/*
 * Shooting modes; NONE is zero, and KEYBOARD is the highest at 4.
 */
namespace ObroTor {
public enum TYPE_SHOT 
{
	NONE = 0,
	NORMAL = 1,
	AUTO = 2,
	TARGET = 3,
    KEYBOARD = 4

}
}
