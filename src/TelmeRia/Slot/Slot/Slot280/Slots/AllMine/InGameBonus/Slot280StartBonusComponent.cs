/*
 * Starts the in-game bonus for this slot: it turns the footer's re-spin mode off, awaits the bonus
 * controller, and writes the bonus win type and total into the current spin response.
 */
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot190;
using TelmeRia.Slot.Slot.Slot190.InGameBonus;
using TelmeRia.Slot.Components.InGameBonus;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Slot.Slot280.Slots.AllMine.InGameBonus
{
    internal class Slot280StartBonusComponent : Slot190StartBonusComponent
    {
        private readonly ISpinStopFooter _footer;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        
        public Slot280StartBonusComponent(ISpinStopFooter footer,
            InGameBonusControllerBase<Slot190BonusResult> controller,
            IResponseProvider<SpinResponse> responseProvider,
            int inGameBonusId = 0)
            : base(controller, inGameBonusId)
        {
            _footer = footer;
            _responseProvider = responseProvider;
        }

        protected override async Task ProcessInGameBonusAsync(MinigameStartParams startParams)
        {
            _footer.SetReSpinMode(false);

            var result = await BonusController.ProcessBonusAsync(startParams);

            // The response is changed in place; the re-spins controller's EndAsync later uses a
            // positive CollapsingWinAmount as the win to show, instead of the lock-it-link reward
            // sum.
            _responseProvider.Current.WinType = result.WinType;
            _responseProvider.Current.CollapsingWinAmount = result.TotalWin;
        }
    }
}
