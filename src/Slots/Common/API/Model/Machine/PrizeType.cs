/*
 * Lists prize kinds; members take the implicit values 0 (Coins) to 6 (Money) in listed order, so
 * reordering them changes the stored numbers.
 */
namespace Slots.Common.API.Model.Machine
{
    public enum PrizeType
    {
        Coins,
        FreeGames,
        FreeSpin,
        FreeSpins,
        Fs,
        Jackpot,
        Money,
    }
}
