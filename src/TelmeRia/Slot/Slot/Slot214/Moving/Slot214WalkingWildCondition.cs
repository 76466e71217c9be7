/*
 * Satisfied when the response is not null and contains any of the icon ids 2, 15 or 13; a null
 * response gives false.
 */
using System.Linq;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot214.Moving
{
    public class Slot214WalkingWildCondition : ICondition<SpinResponse>
    {
        public bool IsSatisfied(SpinResponse response)
        {
            return response != null && response.FindIcons(new[]
            {
                2,
                15,
                13
            }).Any();
        }
    }
}
