/*
 * Scratch item kinds, with coins as 0 and multiplier as 1.
 */
namespace ZALVETIA.Common.UI.UserInterface.ScratchCard.Enums
{
    public enum ScratchItemType
    {
        Coins = 0,
        Multiplier = 1
    }
}
