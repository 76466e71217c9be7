namespace TelmeRia.Shared.Slot.Components.Jackpot
{
    /// <summary>
    /// Values are explicit; None is -1 so 0 can mean Mini.
    /// </summary>
    public enum NamedJackpot : int
    {
        None = -1,

        Mini = 0,

        Minor = 1,

        Major = 2,

        Grand = 3,

        Mega = 4,

        Super = 5
    }
}
