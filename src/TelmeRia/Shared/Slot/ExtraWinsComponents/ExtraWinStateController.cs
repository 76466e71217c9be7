/*
 * A game state that, on entry, asks the extra-win controller to show the popup for the current win
 * type and finishes when that task ends. The state's name is passed to the constructor, so one
 * class can serve as several named states.
 */
using TelmeRia.Core.Actions;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Shared.Slot.ExtraWinsComponents
{
    public class ExtraWinStateController : StateMachineStateControllerBase
    {
        #region Ctor

        public ExtraWinStateController(IExtraWinController extraWinController, IExtraWinDataProvider dataProvider,
            IStageHolder stageHolder, string extraWinState)
        {
            _extraWinController = extraWinController;
            _dataProvider = dataProvider;
            _stageHolder = stageHolder;
            StateName = extraWinState;
        }

        protected override string StateName { get; }

        #endregion

        internal override AbstractIntervalAction GetStateEnterAction()
        {
            // The lambda defers reading the win type and opening the popup until LazyTaskAction
            // calls it, but the cancellation token is read from the stage that is current when
            // this method runs.
            return new LazyTaskAction(token => _extraWinController.ProcessExtraWinAsync(_dataProvider.GetWinType(), token),
                _stageHolder.CurrentStage.StageCancellationToken);
        }

        #region Privates

        private readonly IExtraWinController _extraWinController;
        private readonly IExtraWinDataProvider _dataProvider;
        private readonly IStageHolder _stageHolder;

        #endregion
    }
}
