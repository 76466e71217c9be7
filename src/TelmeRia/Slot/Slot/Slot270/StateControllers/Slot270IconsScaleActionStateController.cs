/*
 * Builds the enter action for the WinLinesAction state. It plays icon swaps and multiplier
 * animations, then runs the multi-line win action alongside the total-win update, with the
 * footer's skip enabled across the whole sequence. A skip ends only the win-line action; the
 * total-win update keeps running.
 */
namespace TelmeRia.Slot.Slot.Slot270.StateControllers
{
    using Actions.Lines;
    using Monosyne.Actions;
    using Monosyne.Actions.Interval;
    using Shared.Slot.SlotCommon.GameStateMachine.State;
    using SwapIconsFeature;

    internal class Slot270IconsScaleActionStateController : StateMachineStateControllerBase
    {
        private readonly WinLineActionFactory _actionFactory;
        private readonly Slot270SwapIconsController _swapIconsController;
        private readonly IMultiplierIconsWinAnimationProvider _multiplierAnimationProvider;
        private readonly Slot270TotalWinAnimationComponent _totalWinComponent;
        private readonly Slots.Common.StagesBase.IStageHolder _stageHolder;
        private readonly Footer.ISpinStopFooter _footer;
        protected override string StateName => "WinLinesAction";

        private AbstractIntervalAction _skippableAction;

        public Slot270IconsScaleActionStateController(WinLineActionFactory actionFactory, Slot270SwapIconsController swapIconsController, IMultiplierIconsWinAnimationProvider multiplierAnimationProvider,
            Slot270TotalWinAnimationComponent totalWinComponent, Slots.Common.StagesBase.IStageHolder stageHolder, Footer.ISpinStopFooter footer)
        {
            _actionFactory = actionFactory;
            _swapIconsController = swapIconsController;
            _multiplierAnimationProvider = multiplierAnimationProvider;
            _totalWinComponent = totalWinComponent;
            _stageHolder = stageHolder;
            _footer = footer;
        }

        internal override AbstractIntervalAction GetStateEnterAction()
        {
            // If the stage is already canceled, nothing is built and an empty action is returned,
            // so no footer handler is attached.
            if (_stageHolder.CurrentStage.StageCancellationToken.IsCancellationRequested)
            {
                return new EmptyIntervalAction();
            }

            // Kept in a field so that OnSkip can end it; each state entry replaces it.
            _skippableAction = _actionFactory.Create(WinLineActionType.MultipleLines);

            var swapIcons = _swapIconsController.GetSwapActions();
            var multipliers = _multiplierAnimationProvider.GetSwapAnimation();
            var updateTotalWin = _totalWinComponent.GetUpdateTotalWinAction();

            var toSkip = new FuncIntervalAction(ToSkip);
            var toDisableSkip = new FuncIntervalAction(ToDisableSkip);

            // Order matters: the skip handler attaches first and detaches last, so a press during
            // the swap or multiplier animations is also caught, though only the win-line action
            // reacts to it.
            return new SequenceInterval(
                toSkip,
                swapIcons,
                multipliers,
                new ParallelInterval(_skippableAction, updateTotalWin),
                toDisableSkip
            );
        }

        private void ToSkip()
        {
            _footer.OnSkipPressed += OnSkip;
            _footer.ToSkip();
        }

        private void ToDisableSkip()
        {
            _footer.DisableSkip();
            _footer.ToBusyStop();
            _footer.OnSkipPressed -= OnSkip;
        }

        /// <summary>
        /// Handles a single press: it ends the action, clears the field and unsubscribes so that
        /// further presses do nothing, while the later ToDisableSkip still resets the footer.
        /// </summary>
        private void OnSkip()
        {
            _skippableAction?.End();
            _skippableAction = null;
            _footer.OnSkipPressed -= OnSkip;
        }
    }
}
