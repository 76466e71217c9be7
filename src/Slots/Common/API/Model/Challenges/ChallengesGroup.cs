/*
 * Names the challenge groups in case-insensitive alphabetical order, with each name's mixed
 * spelling kept as written. Values are numbered by position, so an inserted name renumbers every
 * later one.
 */
namespace Slots.Common.API.Model.Challenges
{
    public enum ChallengesGroup
    {
        ADOPET,
        All,
        AMUSEMENT_PARK,
        BillboardChallenge,
        CardalogyColectionChallenge,
        ChallengeCenter,
        CoinMachineDailyChallenge,
        DailySpinChallenge,
        Dungeon,
        JackpotChallenge,
        LightningStrikeChallenge,
        MissionChallenge,
        NewQuestChallenge,
        OCTOPUS_TREASURE,
        PlinkoChallenge,
        QuestChallenge,
        SET_IN_STONE,
        SlotTourneyPassesChallenge,
        WizardsLaneChallenge,
    }
}
