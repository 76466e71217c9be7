/*
 * Holds one score for a challenge type, parsed from server scores data with Undefined as the
 * default type.
 */
using Monosyne.Ext;
using Slots.Common.API.Model.Challenges;

namespace ZALVETIA.Common.Model.Challenges
{
    public class ChallengeScoresData
    {
        public ChallengeType Type { get; }

        public double Score { get; }

        public ChallengeScoresData(ScoresData data)
        {
            Score = data.Score;
            Type = data.Type.ParseValuedEnum(ChallengeType.Undefined);
        }
    }
}
