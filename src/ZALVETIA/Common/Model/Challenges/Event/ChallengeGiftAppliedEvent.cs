/*
 * Event message carrying the token of an applied challenge gift, fixed at construction.
 */
namespace ZALVETIA.Common.Model.Challenges.Event
{
    public class ChallengeGiftAppliedEvent
    {
        public long Token { get; }
        
        public ChallengeGiftAppliedEvent(long token) => 
            Token = token;
    }
}
