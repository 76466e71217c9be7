/*
 * Scratch card reward title kinds, Jackpot as 0 and Amazing as 1.
 */
namespace ZALVETIA.Common.UI.UserInterface.ScratchCard
{
    public enum ScratchCardRewardTitleType
    {
        Jackpot = 0,
        Amazing = 1
    }
}
