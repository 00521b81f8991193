/// <summary>
/// Edges numbered one to four; None is zero and so the default.
/// </summary>
public enum UniWebViewTransitionEdge {
	None = 0,
	Top = 1,
	Left = 2,
	Bottom = 3,
	Right = 4
}
