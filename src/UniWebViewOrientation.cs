/// <summary>
/// Two orientations; Portrait is zero and so the default value.
/// </summary>
public enum UniWebViewOrientation {
	Portrait = 0,
	LandScape = 1
}
