/*
 * Decides, for each challenge group, whether a popup feature applies, using fixed group lists in a
 * switch. The challenge-complete popup is shown for groups outside its list, and the
 * mission-complete popup for groups inside its list. Apart from one group, the two lists match, so
 * each group normally gets exactly one of the two popups.
 */
using Slots.Common.API.Model.Challenges;

namespace ZALVETIA.Common.Model.Challenges.Features
{
    public class ChallengesFeatureResolver : IChallengesFeatureResolver
    {
        public bool IsFeatureAvailable(ChallengesFeature feature, ChallengesGroup group)
        {
            switch (feature)
            {
                case ChallengesFeature.ChallengeCompletePopup:
                    // Any group not named here gets the challenge-complete popup, including groups
                    // that are added to the enum later.
                    return group != ChallengesGroup.Dungeon &&
                           group != ChallengesGroup.MissionChallenge &&
                           group != ChallengesGroup.DailySpinChallenge &&
                           group != ChallengesGroup.JackpotChallenge &&
                           group != ChallengesGroup.ChallengeCenter &&
                           group != ChallengesGroup.LightningStrikeChallenge &&
                           group != ChallengesGroup.CoinMachineDailyChallenge &&
                           group != ChallengesGroup.PlinkoChallenge &&
                           group != ChallengesGroup.QuestChallenge &&
                           group != ChallengesGroup.SlotTourneyPassesChallenge &&
                           group != ChallengesGroup.BillboardChallenge &&
                           group != ChallengesGroup.CardalogyColectionChallenge &&
                           group != ChallengesGroup.NewQuestChallenge &&
                           group != ChallengesGroup.WizardsLaneChallenge;

                case ChallengesFeature.MissionCompletePopup:
                    // This list matches the one above except for WizardsLaneChallenge, which is
                    // left out. That group therefore gets neither popup, while every other listed
                    // group gets this popup instead of the challenge-complete one.
                    return group == ChallengesGroup.Dungeon ||
                           group == ChallengesGroup.MissionChallenge ||
                           group == ChallengesGroup.DailySpinChallenge ||
                           group == ChallengesGroup.JackpotChallenge ||
                           group == ChallengesGroup.ChallengeCenter ||
                           group == ChallengesGroup.LightningStrikeChallenge ||
                           group == ChallengesGroup.CoinMachineDailyChallenge ||
                           group == ChallengesGroup.SlotTourneyPassesChallenge ||
                           group == ChallengesGroup.BillboardChallenge ||
                           group == ChallengesGroup.CardalogyColectionChallenge ||
                           group == ChallengesGroup.NewQuestChallenge ||
                           group == ChallengesGroup.PlinkoChallenge ||
                           group == ChallengesGroup.QuestChallenge;
                
                // Features other than the two popups count as available for every group.
                default:
                    return true;
            }
        }
    }
}
