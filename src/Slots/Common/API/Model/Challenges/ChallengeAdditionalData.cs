/*
 * Extra challenge data: a list of scores, each tagged with a type string.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Challenges
{
    public class ChallengeAdditionalData
    {
        public List<ScoresData> TypeScores { get; set; }
    }
}
