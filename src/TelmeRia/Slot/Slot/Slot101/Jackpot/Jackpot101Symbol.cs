namespace TelmeRia.Slot.Slot.Slot101.Jackpot
{
    /// <summary>
    /// Jackpot icons of Slot101 by icon id.
    /// </summary>
    internal enum Jackpot101Symbol
    {
        Doubloon = Slot101Constants.DoubloonIcon
    }
}
