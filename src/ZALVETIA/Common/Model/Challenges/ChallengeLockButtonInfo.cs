/*
 * Turns a server lock entry into the challenge type it locks and the medal count needed to unlock
 * it, parsing the type string with Undefined as the default.
 */
using Monosyne.Ext;
using Slots.Common.API.Model.Challenges;

namespace ZALVETIA.Common.Model.Challenges
{
    public class ChallengeLockButtonInfo
    {
        public ChallengeType Type { get; }
        public int MedalCount { get; }

        public ChallengeLockButtonInfo(ChallengeLockInfo info)
        {
            Type = info.challenge_type.ParseValuedEnum(ChallengeType.Undefined);
            MedalCount = info.medals_required;
        }
    }
}
