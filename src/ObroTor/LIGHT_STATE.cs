namespace ObroTor {
/// <summary>
/// Light states, visible only inside this assembly; zero is NONE.
/// </summary>
internal enum LIGHT_STATE
{
    NONE = 0,
	GLOW = 1,
	BLUR = 2
}
}
