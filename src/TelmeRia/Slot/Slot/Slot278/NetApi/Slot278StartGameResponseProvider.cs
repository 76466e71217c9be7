/*
 * Converts the server's start-game response with the shared StartGameResponseProvider logic, then
 * clears the bonus flag. The converted response therefore always reports HasBonus as false,
 * whatever the server sent.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ReelNetAPI;
using TelmeRia.Slot.ReelNetAPI.Providers;
using Slots.Common.API.Model.Machine;
using StartGameResponse = Slots.Common.API.Model.Machine.StartGameResponse;

namespace TelmeRia.Slot.Slot.Slot278.NetApi
{
    public class Slot278StartGameResponseProvider : StartGameResponseProvider
    {
        public override Core.ReelNetAPI.StartGameResponse ConvertObject(StartGameResponse gameResponse)
        {
            var reponse = base.ConvertObject(gameResponse);

            reponse.HasBonus = false;

            return reponse;
        }
    }
}
