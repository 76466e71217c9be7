/*
 * Members have no explicit values, so each is numbered by its position from 0 in this alphabetical
 * list. Inserting a name shifts the number of every member after it.
 */
namespace Slots.Common.FeatureChecker
{
    /// <summary>
    /// The features the servers switch on and off.
    /// </summary>
    public enum FeatureType
    {
        BaseGame_BigWinMessaging,
        BaseGame_MegaWinMessaging,
        Chinese,
        ChineseV2,
        CocoonHolidays,
        GoldenRooms,
        GoldenTrails,
        InfinityChallengeSet1,
        InfinityChallengeSet3,
        InfinityChallengeSet4,
        InfinityChallengeSet5,
        MgapFirstStep,
        OctupusTreasureGame,
        SKSPaytablesDpa,
        SetInStoneGame,
        TtbFillIfNotMatch,
        VladChallenge,
        VladChallengeWithJokick
    }
}
