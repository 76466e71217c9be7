namespace TelmeRia.Slot.Slot.Slot96;

/// <summary>
/// The state of showing big / mega win animation.
/// </summary>
public enum Slot96WinState
{
    /// <summary>
    /// None means no win animation is shown.
    /// </summary>
    None,
    Small,
    Big,
    Mega
}
