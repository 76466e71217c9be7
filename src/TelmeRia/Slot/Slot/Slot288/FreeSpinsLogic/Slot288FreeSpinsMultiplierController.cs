/*
 * Drives the free spins multiplier display from the current spin. SetMultiplierAsync counts up one
 * step per scatter position, highlighting that scatter while the UI shows the next number. Recover
 * skips the animation and sets the value straight from the response's
 * IncreasingFreeSpinMultiplier. Both read _responseProvider.Current, so the response must be in
 * place before either is called.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using Slots.Common.Utils.Machines;

namespace TelmeRia.Slot.Slot.Slot288.FreeSpinsLogic
{
    public class Slot288FreeSpinsMultiplierController
    {
        private readonly Slot288ScatterPositionProvider _scatterPositionProvider;
        private readonly Slot288IconAnimationController _iconAnimationController;
        private readonly Slot288FreeSpinsMultiplierUiController _multiplierUiController;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot288FreeSpinsMultiplierController(Slot288ScatterPositionProvider scatterPositionProvider,
            Slot288IconAnimationController iconAnimationController,
            Slot288FreeSpinsMultiplierUiController multiplierUiController,
            IResponseProvider<SpinResponse> responseProvider)
        {
            _scatterPositionProvider = scatterPositionProvider;
            _iconAnimationController = iconAnimationController;
            _multiplierUiController = multiplierUiController;
            _responseProvider = responseProvider;
        }

        public async Task SetMultiplierAsync(CancellationToken token)
        {
            // Positions are sorted so the count follows flat reel index order. Duplicate indexes
            // from overlapping scatter win lines are kept, and each one counts as a step.
            var iconPositions = _scatterPositionProvider.GetScatterPositions().OrderBy(b => b).ToList();
            // Example: positions [7, 2, 12] sort to [2, 7, 12]. Step one highlights cell 2 and
            // shows "1", step two shows "2" on cell 7, and step three shows "3" on cell 12. With
            // no positions nothing happens and the text is left unchanged.
            for (int i = 0; i < iconPositions.Count; i++)
            {
                int index = i + 1;
                // Each step waits for both the highlight and the text animation before the next
                // starts, so the steps never overlap.
                await Task.WhenAll(_iconAnimationController.PlayAsync(_responseProvider.Current.ViewReels.GetIndex(iconPositions[i]), "highlight", token),
                    _multiplierUiController.SetTextAsync(index.ToString(), token));
            }
        }

        public void Recover()
        {
            // The value shown here comes from the server field, while SetMultiplierAsync shows the
            // count of scatter positions. The two match only when the response keeps them equal.
            _multiplierUiController.SetText(_responseProvider.Current.IncreasingFreeSpinMultiplier.ToString());
            _multiplierUiController.On();
        }
    }
}
