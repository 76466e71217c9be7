/*
 * Extends the inherited jackpot helper, passing the same count for both base arguments, and lets
 * eligibility bets be set once from a jackpot update.
 */
using System.Linq;
using TelmeRia.Slot.Events.Jackpot;
using TelmeRia.Slot.Slot.Slot166.Jackpot;

namespace TelmeRia.Slot.Slot.Slot170.Jackpot
{
    internal class Slot170JackpotHelper : Slot166JackpotHelper
    {
        public Slot170JackpotHelper(int jackpotsCount) : base(jackpotsCount, jackpotsCount)
        {
        }

        public bool TrySetEligibilityData(JackpotUpdateEvent message)
        {
            // Returns false and changes nothing when bets are already stored or the update carries
            // none, so only the first non-empty update is taken.
            if (_eligibilityBets.Any() || !message.EligibilityBets.Any())
            {
                return false;
            }
            _eligibilityBets = message.EligibilityBets.Select(i => (long) i)
                .ToArray();
            return true;
        }
    }
}
