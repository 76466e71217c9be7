/*
 * Refreshes jackpot visuals from the current spin response. It lights the gem of every reel whose
 * visible icons are all cash icons. If a jackpot is ready, it shows that jackpot's frame. On the
 * panel it starts the idle animation of the matching item and stops all others. With no ready
 * jackpot, only the gems change.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.Components.Jackpot;
using Monosyne.Sound;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot253.Jackpot
{
    public class Slot253JackpotAnimationManager : IJackpotAnimationManager
    {
        private readonly ICashIconConfig _config;
        private readonly IGemController _gemController;
        private readonly IFrameController _frameController;
        private readonly IReadyJackpotProvider _readyJackpot;
        private readonly IResponseProvider<SpinResponse> _response;

        private readonly IJackpotPanel<Slot253JackpotPanelItem> _jackpotPanel;

        public Slot253JackpotAnimationManager(
            IFrameController frameController, 
            IGemController gemController, IReadyJackpotProvider readyJackpot, 
            IJackpotPanel<Slot253JackpotPanelItem> jackpotPanel,
            IResponseProvider<SpinResponse> response, ICashIconConfig config)
        {
            _frameController = frameController;
            _gemController = gemController;
            _readyJackpot = readyJackpot;
            _jackpotPanel = jackpotPanel;
            _response = response;
            _config = config;
        }
        public void UpdateJackpotAnimations()
        {
            // Runs before the ready check, so gems update even when no jackpot is ready.
            ShowActiveGems();

            var readyJackpotId = _readyJackpot.GetReadyJackpotId();
            // A negative id means none is ready; frame and panel animations are left as they were.
            if (readyJackpotId < 0)
                return;

            _frameController.Show(readyJackpotId);
            for (var i = 0; i < _jackpotPanel.Items.Count; i++)
            {
                // Matches on the item's JackpotId, not its index; for example, ready id 1 starts
                // only the item whose JackpotId is 1.
                if (readyJackpotId == _jackpotPanel[i].JackpotId)
                {
                    _jackpotPanel[i].StartIdleAnimation();
                }
                else
                {
                    _jackpotPanel[i].StopAnimation();
                }
            }
        }

        private void ShowActiveGems()
        {
            for (var reel = 0; reel < _response.Current.ViewReels.Count; reel++)
            {
                // All returns true for an empty reel, so an empty reel would light. A reel such as
                // [cash, cash, other] does not.
                var gemVisible = _response.Current.ViewReels[reel].All(x => _config.CashIconIds.Contains(x));
                if (gemVisible)
                {
                    // Lights are only switched on here; reels that fail the check keep their
                    // previous state.
                    _gemController.ShowLight(reel);
                }
            }
        }
    }
}
