/*
 * Accepts plain base-game responses with neither respins nor free spins; the free-spin, respin and
 * giant respin conditions each reject such a response.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot252.ResponseProvider.InitialReelsModifiers.Conditions
{
    public class Slot252RegularSpinsCondition : ICondition<SpinResponse>
    {
        public bool IsSatisfied(SpinResponse response)
        {
            return response.ReSpinCount == 0 && response.FreeSpins.Count == 0;
        }
    }
}
