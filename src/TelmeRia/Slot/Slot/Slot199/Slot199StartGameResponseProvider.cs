/*
 * Converts the server start game response, reverses its InitialReels, then runs the spin response
 * modifier on the embedded spin response before returning it.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ReponseModifiers;
using TelmeRia.Slot.ReelNetAPI.Providers;

namespace TelmeRia.Slot.Slot.Slot199
{
    internal class Slot199StartGameResponseProvider : StartGameResponseProvider
    {
        private readonly IResponseModifier<SpinResponse> _responseModifier;
        
        public Slot199StartGameResponseProvider(IResponseModifier<SpinResponse> responseModifier)
        {
            _responseModifier = responseModifier;
        }
        
        public override StartGameResponse ConvertObject(Slots.Common.API.Model.Machine.StartGameResponse gameResponse)
        {
            var startGameResponse = base.ConvertObject(gameResponse);
            startGameResponse.InitialReels.Reverse();
                
            // Null stands for the previous response, because no spin precedes the game start.
            _responseModifier.Modify(startGameResponse.SpinResponse, null);

            return startGameResponse;
        }
    }
}
