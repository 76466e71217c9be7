namespace TelmeRia.Slot.Slot.Slot237.Jackpot
{
    /// <summary>
    /// The digit cells of slot 237's counting line (the part's file adds the visible characters on each side):
    /// as many as the base jackpot component's counting line holds.
    /// </summary>
    internal partial class Slot237JackpotComponent
    {
        protected int DigitsCount => JackpotDigitsBufferSize;
    }
}
