namespace Slots.Common.API.Model.Machine
{
    /// <summary>
    /// The value of the "MONOPOLY_FEATURE": the board square the token stands on (from 1) and
    /// whether the player may still roll.
    /// </summary>
    public class MonopolyItem
    {
        public bool availableStep { get; set; }
        public int currentPosition { get; set; }
    }
}
