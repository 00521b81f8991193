/*
 * Scene kinds; NONE is zero and the default value.
 */
namespace ObroTor {

	public enum SCENE_TYPE
	{
        NONE = 0,

        FIRST_SCENE = 1,

		GAME_SCENE = 2,
	}
}
