/*
 * Converts a start-game response with the common provider and then adds the external bonus game
 * feature to its nested SpinResponse. Map only delegates and does not add the feature.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ReelNetAPI.Providers;

namespace TelmeRia.Slot.Slot.Slot277.ResponseProvider
{
    public class Slot277StartGameResponseProvider : Slot277BaseResponseProvider<Slots.Common.API.Model.Machine.StartGameResponse, StartGameResponse>
    {
        public override StartGameResponse ConvertObject(Slots.Common.API.Model.Machine.StartGameResponse gameResponse)
        {
            var response = new StartGameResponseProvider().ConvertObject(gameResponse);
            AddExternalBonusGameMessageTo(response.SpinResponse);
            
            return response;
        }

        public override void Map(Slots.Common.API.Model.Machine.StartGameResponse source, StartGameResponse target)
        {
            new StartGameResponseProvider().Map(source,target);
        }
    }
}
