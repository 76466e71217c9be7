/*
 * Converts spin responses with the standard SpinResponseProvider, then adds the external bonus
 * game message when the spin is a bonus.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ReelNetAPI.Providers;
using Slots.Common;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot283.Bonus.ResponseModifier
{
    public class Slot283SpinResponseProvider : Slot283BaseResponseProvider<SpinGameResponse, SpinResponse>
    {
        public override SpinResponse ConvertObject(SpinGameResponse spinResponse)
        {
            var response = new SpinResponseProvider().ConvertObject(spinResponse);
            AddExternalBonusGameMessageTo(response);
            return response;
        }

        public override void Map(SpinGameResponse source, SpinResponse target)
        {
            // Map only delegates, so mapping into an existing target adds no bonus message.
            new SpinResponseProvider().Map(source, target);
        }
    }
}
