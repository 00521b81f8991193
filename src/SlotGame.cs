/// <summary>
/// The slot games a multi-slot screen holds.
/// </summary>
public enum SlotGame
{
    VQR,
    OCEAN,
    DANCING,
    OLYMPIA
}

/// <summary>
/// A multi-slot tile's state: its game shown, minimized, or minimized and spinning on its own.
/// </summary>
public enum ESlotState
{
    Showing,
    Minimize,
    MinimizeAuto
}
