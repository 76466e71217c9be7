using System.Threading.Tasks;
using System.Threading;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.Slot276;
using TelmeRia.Shared.Slot.WorkersInfra;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot276.Characters.ViewControllers;
using ContentSystem;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.Machine;


namespace TelmeRia.Slot.Slot.Slot276.Characters.Frank
{
    /// <summary>
    /// Decorator over the shared message view that also refreshes the payout texts whenever the
    /// message is shown.
    /// </summary>
    public class Slot276FrankMessageViewController : ISlot276CharacterMessageViewController
    {
        private readonly Slot276FrankDynamicPayoutController _dynamicPayoutController;
        private readonly ISlot276CharacterMessageViewController _characterMessageViewController;

        public Slot276FrankMessageViewController(
            Slot276FrankDynamicPayoutController dynamicPayoutController,
            ISlot276CharacterMessageViewController characterMessageViewController
        )
        {
            _dynamicPayoutController = dynamicPayoutController;
            _characterMessageViewController = characterMessageViewController;
        }

        public Task ShowMessage(CancellationToken token)
        {
            // The payout texts are updated while the message animation is still starting, and the
            // inner ShowMessage task is returned so callers wait until the message is shown.
            var showTask = _characterMessageViewController.ShowMessage(token);
            _dynamicPayoutController.UpdateDynamicPayout();
            return showTask;
        }

        public Task HideMessage(CancellationToken token)
        {
            // The inner hide task is returned, so this task completes when the hide animation ends.
            return _characterMessageViewController.HideMessage(token);
        }
    }
}
