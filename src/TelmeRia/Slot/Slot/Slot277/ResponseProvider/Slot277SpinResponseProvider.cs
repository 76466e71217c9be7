/*
 * Converts a spin response with the common SpinResponseProvider and then adds the external bonus
 * game feature. Map only delegates, so a response filled through Map does not get the feature.
 */
using Slots.Common.API.Model.Machine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ReelNetAPI.Providers;

namespace TelmeRia.Slot.Slot.Slot277.ResponseProvider
{
    public class Slot277SpinResponseProvider : Slot277BaseResponseProvider<SpinGameResponse, SpinResponse>
    {
        public override SpinResponse ConvertObject(SpinGameResponse spinResponse)
        {
            var response = new SpinResponseProvider().ConvertObject(spinResponse);
            AddExternalBonusGameMessageTo(response);
            
            return response;
        }

        public override void Map(SpinGameResponse source, SpinResponse target)
        {
            new SpinResponseProvider().Map(source,target);
        }
    }
}
