/*
 * Accepts free-spin responses only when they are not also respins: the free spin list is non-empty
 * and the respin count is zero.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot252.ResponseProvider.InitialReelsModifiers.Conditions
{
    public class Slot252FreeSpinsCondition : ICondition<SpinResponse>
    {
        public bool IsSatisfied(SpinResponse response)
        {
            return response.FreeSpins.Count > 0 && response.ReSpinCount == 0;
        }
    }
}
