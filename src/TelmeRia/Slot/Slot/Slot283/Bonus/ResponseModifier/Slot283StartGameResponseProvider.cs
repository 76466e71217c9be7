/*
 * Converts start-game responses with the standard StartGameResponseProvider, then applies the
 * external bonus message to the spin response nested inside.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ReelNetAPI.Providers;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot283.Bonus.ResponseModifier
{
    public class Slot283StartGameResponseProvider : Slot283BaseResponseProvider<Slots.Common.API.Model.Machine.StartGameResponse, TelmeRia.Core.ReelNetAPI.StartGameResponse>
    {
        public override TelmeRia.Core.ReelNetAPI.StartGameResponse ConvertObject(Slots.Common.API.Model.Machine.StartGameResponse gameResponse)
        {
            var response = new StartGameResponseProvider().ConvertObject(gameResponse);
            // Only the nested SpinResponse is checked and changed; the outer start-game object
            // gets no feature of its own.
            AddExternalBonusGameMessageTo(response.SpinResponse);
            return response;
        }

        public override void Map(Slots.Common.API.Model.Machine.StartGameResponse source, TelmeRia.Core.ReelNetAPI.StartGameResponse target)
        {
            // Map only delegates and adds no message.
            new StartGameResponseProvider().Map(source, target);
        }
    }
}
