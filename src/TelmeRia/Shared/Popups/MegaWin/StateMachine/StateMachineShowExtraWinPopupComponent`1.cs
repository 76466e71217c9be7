using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Fsm;
using Slots.Common.BlockingAction;
using Slots.Common.StagesBase;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace TelmeRia.Shared.Popups.MegaWin.StateMachine
{
    /// <summary>
    /// Shows the extra win popup TPopup when the game state machine enters its celebration state
    /// (BigWin, MegaWin or SuperWin, as StateMachineExtraWinPopupModule pairs them); the state
    /// machine goes on once the popup is closed.
    /// </summary>
    public class StateMachineShowExtraWinPopupComponent<TPopup> : SlotComponent where TPopup : PopupV3Layout<Unit>
    {
        private readonly IGameStateMachine<SpinResponse> _stm;
        private readonly IMachineOpenPopupManager _popupManager;
        private readonly IStageHolder _stageHolder;
        private readonly string _stateName;
        private readonly BlockingActionCommandType _commandType;

        public StateMachineShowExtraWinPopupComponent(IGameStateMachine<SpinResponse> stm, IMachineOpenPopupManager popupManager,
            IStageHolder stageHolder, string stateName, BlockingActionCommandType commandType)
        {
            _stm = stm;
            _popupManager = popupManager;
            _stageHolder = stageHolder;
            _stateName = stateName;
            _commandType = commandType;
        }

        public override void Initialize()
        {
            base.Initialize();
            _stm.GetState<BaseState>(_stateName).EnterAction = new LazyAction(() => new LazyTaskAction(
                token => _popupManager.OpenPopupAsync<ShowExtraWinPopupController<TPopup>, Unit, Unit>(
                    Unit.Nothing, token, _commandType, false),
                _stageHolder.CurrentStage.StageCancellationToken));
        }
    }
}
