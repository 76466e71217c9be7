/*
 * Reacts to UpdateMode messages by rewriting the current spin response for the chosen free-spin
 * mode. It stores the mode id, marks the response as a "MINI_GAME" scatter, and sets the
 * free-spins multiplier to that mode's configured default. Later readers of the same response,
 * such as the top-panel data provider's freeSpinModeId lookup, see these values.
 */
using System.Linq;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.FreeSpins;
using TelmeRia.Slot.Components;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot277.FreeSpins
{
    public class Slot277FreeSpinsModeComponent : ListenerSlotComponent, IListener<UpdateMode>
    {
        private readonly IResponseProvider<SpinResponse> _spinResponseProvider;
        private readonly Slot277FreeSpinsConfig _freeSpinsConfig;
        
        public Slot277FreeSpinsModeComponent(IResponseProvider<SpinResponse> spinResponseProvider,
            Slot277FreeSpinsConfig freeSpinsConfig)
        {
            _spinResponseProvider = spinResponseProvider;
            _freeSpinsConfig = freeSpinsConfig;
        }
        
        public void Handle(UpdateMode message)
        {
            // Changes the shared response object in place, so Current must not be null when the
            // message arrives.
            _spinResponseProvider.Current.freeSpinModeId = message.FreeSpinModeId;

            _spinResponseProvider.Current.IsScatter = true;
            _spinResponseProvider.Current.ScatterType = "MINI_GAME";
            
            // First throws InvalidOperationException for a mode id that has no entry in
            // FreeSpinsTypes.
            var currentFreeSpinType = _freeSpinsConfig.FreeSpinsTypes
                .First(i => i.FreeSpinsType == message.FreeSpinModeId);
            
            _spinResponseProvider.Current.FreeSpinsMultiplier = currentFreeSpinType.DefaultFreeSpinsMultiplier;
        }
    }
}
