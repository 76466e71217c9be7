/*
 * Asks the player to confirm a bet change through a popup, but only for the first request it
 * handles. Each request ends with a BetChangeResponseEvent. The event carries whether the change
 * was accepted and whether the request came without a ChangeBetAction, which is how upgrade-button
 * requests arrive.
 */
using System.Threading.Tasks;
using TelmeRia.Shared.Popups;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.FooterEvents;
using TelmeRia.Slot.Slot.Slot211.ChangeBet;
using TelmeRia.Slot.Slot.Slot213.Events;
using Monosyne;
using Slots.Common;
using Slots.Common.BlockingAction;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot213.Components
{
    internal class Slot213ChangeBetPopupComponent : ListenerSlotComponent, IListener<BetChangeRequest>
    {
        private bool _isPopupShowed;
        private readonly IMachineOpenPopupManager _machineOpenPopupManager;
        private readonly IStageHolder _stageHolder;

        public Slot213ChangeBetPopupComponent(IMachineOpenPopupManager machineOpenPopupManager, IStageHolder stageHolder)
        {
            _machineOpenPopupManager = machineOpenPopupManager;
            _stageHolder = stageHolder;
        }

        public async void Handle(BetChangeRequest message)
        {
            // After the first popup, every later request is applied straight away and reported as
            // accepted.
            if (_isPopupShowed)
            {
                message.ChangeBetAction?.Invoke();
                MachineEnvironment.EventAggregator.SendMessage(new BetChangeResponseEvent(true, message.ChangeBetAction == null));
                return;
            }

            var isConfirmed = await ShowBetChangePopupAsync();
            if (isConfirmed)
            {
                message.ChangeBetAction?.Invoke();
            }

            MachineEnvironment.EventAggregator.SendMessage(new BetChangeResponseEvent(isConfirmed, message.ChangeBetAction == null));
            // The flag is set after the popup closes, whether or not the player confirmed, so a
            // declined change still stops the popup from appearing again.
            _isPopupShowed = true;
        }

        private Task<bool> ShowBetChangePopupAsync()
        {
            var changeBetPopupParams = Unit.Nothing;
            // The popup is tied to the current stage's cancellation token and blocks change-bet
            // and action commands while it is open.
            return _machineOpenPopupManager.OpenPopupAsync<ChangeBetPopupController, Unit, bool>(
                changeBetPopupParams,
                _stageHolder.CurrentStage.StageCancellationToken, BlockingActionCommandType.ChangeBet | BlockingActionCommandType.Action, true);
        }
    }
}
