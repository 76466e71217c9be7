namespace TelmeRia.Slot.Common.Denomination
{
    /// <summary>
    /// Something a denomination panel unlocks: it is active while the bet is at least Bet.
    /// </summary>
    public class BaseDenominationItem
    {
        public long Bet { get; set; }

        public bool IsActive { get; set; }
    }
}
