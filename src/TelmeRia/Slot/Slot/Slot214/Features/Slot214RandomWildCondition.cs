/*
 * Satisfied when FindIcons(14, 18) returns any match on a non-null response, and a null response
 * is never satisfied.
 */
using System.Linq;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot214.Features
{
    public class Slot214RandomWildCondition : ICondition<SpinResponse>
    {
        public bool IsSatisfied(SpinResponse response)
        {
            return response != null && response.FindIcons(14, 18).Any();
        }
    }
}
