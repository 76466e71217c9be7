/*
 * Lists random feature kinds; members take the implicit values 0 (Coins) to 17 (X200) in listed
 * order, so inserting or reordering a member shifts every value after it.
 */
namespace Slots.Common.API.Model.Machine
{
    public enum RandomFeatureType
    {
        Coins,
        FinishFirstPickProgressive,
        FirstPickProgressive,
        FreeGame,
        FreeGames,
        FreeSpins,
        JackpotBugs,
        JackpotPopup,
        Jackpots,
        MiniGame,
        Multiplier,
        Mystery,
        MysteryGame,
        Progressive,
        Random,
        RandomWild,
        Split,
        X200,
    }
}
