/*
 * Event payload that turns server challenge creation records into a list of ChallengeType values.
 */
using System.Collections.Generic;
using Monosyne.Ext;
using Slots.Common.API.Model.Challenges;

namespace ZALVETIA.Common.Model.Challenges.Event
{
    /// <summary>
    /// Event wich triggers on challenges created on the server 
    /// </summary>
    public class ChallengesCreatedEvent
    {
        /// <summary>
        /// Initialized inline, so the list is never null and stays empty for empty input.
        /// </summary>
        public IList<ChallengeType> CreatedChallenges { get; } = new List<ChallengeType>();
        
        public ChallengesCreatedEvent(IEnumerable<ChallengeCreateInfo> createdChallenges)
        {
            // Walks the input once, in order, so the list keeps server order and any duplicates; a
            // null sequence throws.
            foreach (var createInfo in createdChallenges)
            {
                // Passes ChallengeType.UnSp to ParseValuedEnum as its second argument.
                CreatedChallenges.Add(createInfo.type.ParseValuedEnum(ChallengeType.UnSp));
            }
        }
    }
}
