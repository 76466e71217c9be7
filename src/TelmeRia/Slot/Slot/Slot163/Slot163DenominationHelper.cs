/*
 * Denomination helper for this slot: it passes 3 to the base constructor and reports the
 * denomination feature as active for every spin response.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Common.Denomination;

namespace TelmeRia.Slot.Slot.Slot163
{
    internal class Slot163DenominationHelper : DenominationHelper
    {
        public Slot163DenominationHelper() : base(3)
        {
        }

        protected override bool IsDenominationFeatureActive(SpinResponse result)
        {
            return true;
        }
    }
}
