/*
 * Controls the "Jackpot" state. On entry it finds the first filled progressive state in the
 * current spin response and looks up that jackpot's item. It then opens the Slot256 jackpot popup
 * with the item's win amount and id and a win multiplier. The popup runs as a task-backed action
 * that receives the current stage's cancellation token.
 */
using System.Linq;
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Extensions;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Slot.Slot.Slot256.Jackpot;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common.BlockingAction;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot256
{
    public class Slot256JackpotStateController : StateMachineStateControllerBase
    {
        private readonly IJackpotDataProvider _dataProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IGameStateMachine<SpinResponse> _stm;
        private readonly IMachineOpenPopupManager _machineOpenPopupManager;
        private readonly IStageHolder _stageHolder;

        protected override string StateName => "Jackpot";

        public Slot256JackpotStateController(IJackpotDataProvider dataProvider,
            IResponseProvider<SpinResponse> responseProvider, IGameStateMachine<SpinResponse> stm, IStageHolder stageHolder, IMachineOpenPopupManager machineOpenPopupManager)
        {
            _dataProvider = dataProvider;
            _responseProvider = responseProvider;
            _stm = stm;
            _stageHolder = stageHolder;
            _machineOpenPopupManager = machineOpenPopupManager;
        }

        internal override AbstractIntervalAction GetStateEnterAction()
        {
            // The id and multiplier are resolved when the enter action is built, so they come from
            // the response that is current at that moment.
            var item = _dataProvider.GetJackpotItemById(GetJackpotId());
            var multiplier = GetJackpotMultiplier();
            
            // Wrapping the popup task in an interval action lets the state machine sequence it
            // like any other action. The token belongs to the stage that is current when the
            // action is built.
            return new LazyTaskAction(token => ShowPopupAsync(item, multiplier, token),
            _stageHolder.CurrentStage.StageCancellationToken);
        }

        private System.Threading.Tasks.Task ShowPopupAsync(IJackpotItem item, int multiplier,
            System.Threading.CancellationToken token)
        {
            // Returns the popup task, which the enter action waits on. Monosyne.Unit is the
            // popup's result type and carries no value.
            return _machineOpenPopupManager.OpenPopupAsync<Slot256JackpotPopupController, Slot256JackpotPopupParameters, Monosyne.Unit>(
                    new Slot256JackpotPopupParameters(
                        item.WinAmount,
                        item.Id,
                        multiplier),
                        token,
                    BlockingActionCommandType.WaitForBackState,
                    true);
        }

        private int GetJackpotId()
        {
            // First throws InvalidOperationException when no progressive state is filled, so this
            // state must only be entered when a jackpot is filled.
            return _responseProvider.Current.GetProgressiveStates().First(i => i.IsFilled()).id;
        }

        private int GetJackpotMultiplier()
        {
            // Without a "WIN_MULTIPLIER" feature the multiplier is 1. With one whose
            // MultiplierValue is 3, the popup receives 3.
            if (_responseProvider.Current.IsFeatureExists("WIN_MULTIPLIER"))
            {
                return _responseProvider.Current.GetWonMultiplierFeature().MultiplierValue;
            }

            return 1;
        }
    }
}
