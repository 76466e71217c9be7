using TelmeRia.Shared.Slot.Components.MovableIcons;

namespace TelmeRia.Shared.Slot.Components.FallenIcons
{
    /// <summary>
    /// A moving icon that carries a prize.
    /// </summary>
    public interface IFallenIcon : IMovableIcon
    {
        long PrizeValue { get; }

        /// <summary>
        /// PrizeType is an int; FallenIconType lists its values.
        /// </summary>
        int PrizeType { get; }

        void CollectPrize();
    }
    
    /// <summary>
    /// Values are explicit as they match the int prize type.
    /// </summary>
    public enum FallenIconType
    {
        Common = 0,
        Progressive = 1,
        CashIcon = 2,
        Jackpot = 3,
        // The prize groups Slot245's and Slot288's modules name; their values are this build's (distinct, after 3).
        Add2Free = 4,
        JackpotAdvance = 5,
        None = 6,
        MoneyFall = 7,
        JackpotFall = 8,
        Empty = 9
    }
}
