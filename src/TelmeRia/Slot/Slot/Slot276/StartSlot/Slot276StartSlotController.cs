/*
 * Opens the slot's start popup through the popup manager and, during popup initialization, picks a
 * custom view from whether the player has already bet. The popup controller creates the popup,
 * initializes it with the default settings and then shows one of two states.
 */
using System.Threading.Tasks;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Popups.StartSlot;
using TelmeRia.Core.Conditions;
using ZALVETIA.Common.UI.UserInterface.Popups.StartSlot.V3;
using TelmeRia.Shared;
using Monosyne.Utils.Threading;
using Monosyne.Utils.Threading.TaskQueue;
using ZALVETIA.Common.UI.UserInterface.General;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot276.StartSlot
{
    public class Slot276StartSlotController : IStartSlotController
    {
        private readonly IMachineOpenPopupManager _popupManager;
        public Slot276StartSlotController(IMachineOpenPopupManager popupManager)
        {
            _popupManager = popupManager;
        }
        public Task ShowPopupAsync(System.Threading.CancellationToken token)
        {
            // Unit serves as both the input and the result type, so the popup takes no data and
            // returns nothing meaningful. The token is forwarded so the caller can cancel the
            // open.
            return _popupManager.OpenPopupAsync<Slot276StartSlotPopupController, Monosyne.Unit, Monosyne.Unit >(Monosyne.Unit.Nothing, token);
        }
    }

    /// <summary>
    /// The popup's custom state depends on whether the player has already bet.
    /// </summary>
    public class Slot276StartSlotPopupController : ShowStartSlotPopupController 
    {
        private ICondition _isAlreadyPlayedBet;
        public Slot276StartSlotPopupController(IConditionProvider conditionProvider, SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder) : base(slotUiControlFactory, stageHolder) 
        {
            // The condition is only looked up here. It is evaluated later, during initialization,
            // so the state shown reflects the time the popup opens.
            _isAlreadyPlayedBet = conditionProvider.GetCondition<ICondition>("IsAlreadyPlayedBet");
        }

        protected override async Task OnInitializeAsync()
        {
            try
            {
                // If creation is cancelled, the catch below swallows the exception, and Init and
                // ShowCustomState never run.
                _popup = await _slotUiControlFactory.CreateAndInitializeAsync<StartSlotPopup>(_cancellationTokenSource.Token);
                _popup.Init("default", true);

                // A player who has not yet bet sees the progression view; anyone else sees the
                // animation.
                if (!_isAlreadyPlayedBet.IsSatisfied())
                {
                    _popup.ShowCustomState("progression");
                }
                else
                {
                    _popup.ShowCustomState("anim");
                }
            }
            catch (System.OperationCanceledException) { } //should be ignored
        }
    }
}
