/*
 * Shows the respin lights only when exactly one board position is left without a sticky index in
 * the current response. The full position range is built once from the reel and line counts, and
 * hiding is passed straight to the inner control.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot253.Respin;
using TelmeRia.Slot.Slot.Slot269.Respin;
using TelmeRia.Slot.Slot.Slot280.Config.Regular;
using TelmeRia.Slot.Slot.Slot280.ReelCopier;
using TelmeRia.Slot.Slot.Slot280.SlotConfiguration;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;

namespace TelmeRia.Slot.Slot.Slot280.Slots.VegasFireworks.StickyIcons
{
    internal class Slot280VFRespinLightsController : IRespinLightsController
    {
        private readonly ISlot269RespinLightsController _control;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IList<int> _allPositions;

        public Slot280VFRespinLightsController(ISlot269RespinLightsController control, IResponseProvider<SpinResponse> responseProvider, ISlot280RegularConfig regularConfig)
        {
            _control = control;
            _responseProvider = responseProvider;
            // Example: 5 reels and 3 lines give positions 0 to 14.
            _allPositions = Enumerable.Range(0, regularConfig.ReelCount * regularConfig.LineCount).ToList();
        }
        
        public void ShowLights()
        {
            // A null list counts as no sticky positions.
            List<int> responsePositions = _responseProvider.Current.StickyIndexes ?? new List<int>();
            List<int> remainedPositions = _allPositions.Except(responsePositions).ToList();
            // With zero or several free positions nothing is shown; with 14 of 15 sticky, the
            // remaining one gets the lights.
            if (remainedPositions.Count == 1)
            {
                _control.ShowLights(remainedPositions.First());
            }
        }

        public void HideLights()
        {
            _control.HideLights();
        }
    }
}
