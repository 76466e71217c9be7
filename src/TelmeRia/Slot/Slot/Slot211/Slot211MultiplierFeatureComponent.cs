/*
 * Drives this slot's per-bet multiplier indicator. Each spin response carries progress entries
 * keyed by bet id, and the component reads the entry for the current bet, posts matching states to
 * the "multiplier_number" node and animates transitions between values. It reacts to game state
 * machine transitions and to event messages for free spins start and end, bonus cancel or
 * completion, and bet changes, and it also runs after spins as a runner component. When the last
 * free spin also triggers a bonus, the bonus flag is held back until free spins end, so the
 * multiplier change can play before the bonus starts. A bet change request may first need
 * confirmation in a popup when the current bet has multiplier progress.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Resources;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using static TelmeRia.Shared.Utils;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.Slot.Slot125;
using TelmeRia.Slot.Slot.Slot211.ChangeBet;
using TelmeRia.Slot.Slot.Slot211.StateMachine;
using TelmeRia.Slot.SlotCommon.Slot211;
using ContentSystem.Scenes;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Events;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.BlockingAction;
using Slots.Common.StagesBase;
using Slots.Common.Utils;
using Unit = Monosyne.Unit;
using StartGameResponse = TelmeRia.Core.ReelNetAPI.StartGameResponse;

namespace TelmeRia.Slot.Slot.Slot211
{
    internal class Slot211MultiplierFeatureComponent : ListenerSlotComponent,
        IListener<SlotEvents.BonusCanceled>,
        IListener<SlotEvents.ProgressiveBonusCompleted>,
        IListener<TelmeRia.Slot.Events.SoundEvents.StartFreeSpinsClose>,
        IListener<TelmeRia.Core.EventArgs.FreeSpins.End>,
        IListener<TelmeRia.Slot.Events.BetEvents.BetChanged>,
        IListener<TelmeRia.Slot.Events.FooterEvents.BetChangeRequest>,
        IRunnerComponent
    {
        /// <summary>
        /// Set in OnMakeRequest when the last free spin's response is a bonus. OnFreeSpinsEnded,
        /// the free spins End handler and Slot211StartBonusComponent all read it.
        /// </summary>
        public bool IsStartBonusAfterFreeSpins { get; private set; }
        /// <summary>
        /// True when a max-bet request arrives while the total is already at the maximum feature
        /// value.
        /// </summary>
        private bool IsCanSkipMaxBet(TelmeRia.Slot.Events.BetChangeType type)
        {
            return type == TelmeRia.Slot.Events.BetChangeType.MaxBet &&
                   MachineEnvironment.BetManager.TotalFeatureValue == MachineEnvironment.BetManager.MaxFeatureValue;
        }
        private bool IsCanSkipIncreaseMax(TelmeRia.Slot.Events.BetChangeType type)
        {
            return type == TelmeRia.Slot.Events.BetChangeType.IncreaseMax &&
                   MachineEnvironment.BetManager.TotalFeatureValue == MachineEnvironment.BetManager.MaxFeatureValue;
        }
        /// <summary>
        /// A decrease request is compared with the minimum value, not the maximum.
        /// </summary>
        private bool IsCanSkipDecreaseMax(TelmeRia.Slot.Events.BetChangeType type)
        {
            return type == TelmeRia.Slot.Events.BetChangeType.DecreaseMax &&
                   MachineEnvironment.BetManager.TotalFeatureValue == MachineEnvironment.BetManager.MinFeatureValue;
        }
        /// <summary>
        /// Any max-bet request during free spins skips the popup, whatever the current total.
        /// </summary>
        private bool IsCanSkipMaxBetFs(TelmeRia.Slot.Events.BetChangeType type)
        {
            return type == TelmeRia.Slot.Events.BetChangeType.MaxBet && MachineEnvironment.SlotState.IsFreespins;
        }
        
        /// <summary>
        /// The popup is skipped if it was already confirmed since the last spin request, if the
        /// request falls under one of the checks above, or if the current bet's progress is 0.
        /// </summary>
        private bool IsCanSkipPopup(TelmeRia.Slot.Events.BetChangeType type) {
            return _isBetChangePopupShown || IsCanSkipMaxBet(type) || IsCanSkipMaxBetFs(type) ||
                   IsCanSkipIncreaseMax(type) || IsCanSkipDecreaseMax(type) || !IsCurrentMultiplierHasProgress();
        }
        
        private readonly Slot211Config _config;
        private readonly IGameStateMachine<SpinResponse> _stateMachine;
        private readonly Slot211Helper _slotHelper = new Slot211Helper();

        /// <summary>
        /// The activator provider runs multiplier animations without waiting for them, while the
        /// launcher runs ones that can be awaited. Both run on the game frame pulse and pause
        /// together in OnActiveChanged.
        /// </summary>
        private Slot125ActionActivatorProvider _actionActivatorProvider;
        private ActionLauncher _actionLauncher;
        private AbstractNode _multiplierNumbers;
        private readonly List<AbstractNode> _multiplierIndicatorList = new List<AbstractNode>();
        /// <summary>
        /// The value -1 means nothing has been shown yet. GetChangeMultiplierAction compares
        /// against this field and returns an empty action when the progress is unchanged.
        /// </summary>
        private int _currentProgress = -1;
        private readonly IActivityFreeSpinsDetector _freeSpinsDetector = new FreeSpinsActivityEngineDetector();
        /// <summary>
        /// Reset on every spin request, so a confirmation covers bet changes only until the next
        /// spin.
        /// </summary>
        private bool _isBetChangePopupShown;
        private readonly IMachineOpenPopupManager _machineOpenPopupManager;
        private readonly IStageHolder _stageHolder;

        public Slot211MultiplierFeatureComponent(Slot211Config config, IGameStateMachine<SpinResponse> stateMachine, IMachineOpenPopupManager machineOpenPopupManager, IStageHolder stageHolder)
        {
            _config = config;
            _stateMachine = stateMachine;
            _machineOpenPopupManager = machineOpenPopupManager;
            _stageHolder = stageHolder;
        }

        /// <summary>
        /// The nodes must be found before the helper and the initial state calls use them. The
        /// startup state is taken from the start-game response.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            _actionActivatorProvider = new Slot125ActionActivatorProvider(MachineEnvironment.Game.FramePulse);
            _actionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse);
            _multiplierNumbers = MachineEnvironment.SlotScene.FindById<AbstractNode>("multiplier_number");
            // EnableMultipliers compares list position with the progress value, so position i
            // stands for progress i.
            _multiplierIndicatorList.AddRange(_multiplierNumbers.FindAllByPattern<AbstractNode>("number_{0}"));
            _slotHelper.UpdateMultipliers(_multiplierNumbers, StartGameResponse);
            InitializeMultiplier(StartGameResponse);
            EnableMultipliers(StartGameResponse);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // The three end-of-free-spins transitions share one handler, so every way out of free
            // spins refreshes the indicator.
            _stateMachine.GetMakeRequest().ParamedEntered += OnMakeRequest;
            _stateMachine.GetEndFreeSpinToIdle().Triggered += OnFreeSpinsEnded;
            _stateMachine.GetEndOfFreeSpinsToBigWin().Triggered += OnFreeSpinsEnded;
            _stateMachine.GetEndOfFreeSpinsToMegaWin().Triggered += OnFreeSpinsEnded;
            MachineEnvironment.GameScene.ActiveChanged += OnActiveChanged;
        }

        public override void Unsubscribe()
        {
            _stateMachine.GetMakeRequest().ParamedEntered -= OnMakeRequest;
            _stateMachine.GetEndFreeSpinToIdle().Triggered -= OnFreeSpinsEnded;
            _stateMachine.GetEndOfFreeSpinsToBigWin().Triggered -= OnFreeSpinsEnded;
            _stateMachine.GetEndOfFreeSpinsToMegaWin().Triggered -= OnFreeSpinsEnded;
            MachineEnvironment.GameScene.ActiveChanged -= OnActiveChanged;
            base.Unsubscribe();
        }

        /// <summary>
        /// Runs on entering the make-request state, with the current and previous responses.
        /// </summary>
        private void OnMakeRequest(SpinResponse current, SpinResponse previous)
        {
            IsStartBonusAfterFreeSpins = false;
            _isBetChangePopupShown = false;
            if (_freeSpinsDetector.IsLastFreeSpin(current, previous))
            {
                IsStartBonusAfterFreeSpins = current.IsBonus;
                // On the last free spin the bonus flag moves into IsStartBonusAfterFreeSpins and
                // is cleared on the response, so checks on IsBonus see false until the free spins
                // End handler sets it back.
                current.IsBonus = false;
            }
        }

        private void OnActiveChanged(GameComponent pulser)
        {
            // Animations pause while the game scene is inactive and resume when it becomes active
            // again.
            _actionActivatorProvider.Pause(!pulser.Active);
            _actionLauncher.Pause = !pulser.Active;
        }

        private void OnFreeSpinsStarted()
        {
            // During free spins, this locks every indicator except the one matching the current
            // progress.
            EnableMultipliers(CurrentResponse);
        }

        private void OnFreeSpinsEnded(Event e)
        {
            EnableMultipliers(CurrentResponse);
            // If a bonus follows, the change is left to Slot211StartBonusComponent, which awaits
            // it through ChangeMultiplierAsync.
            if (!IsStartBonusAfterFreeSpins)
            {
                ChangeMultiplier();
            }
        }

        public void Handle(SlotEvents.BonusCanceled e)
        {
            // Passing isCancelBonus shows "x" plus the progress even if the start response still
            // has the bonus flag.
            InitializeMultiplier(StartGameResponse, true);
            EnableMultipliers(StartGameResponse);
        }

        public void Handle(SlotEvents.ProgressiveBonusCompleted e)
        {
            // Converts the API start-game model to the core type, then resets the display from its
            // spin response.
            var startGame = MachineEnvironment.ResponseConverter.Convert<Slots.Common.API.Model.Machine.StartGameResponse, StartGameResponse>(e.StartGame);
            InitializeMultiplier(startGame.SpinResponse);
            EnableMultipliers(startGame.SpinResponse);
        }

        public void Handle(TelmeRia.Slot.Events.SoundEvents.StartFreeSpinsClose e)
        {
            OnFreeSpinsStarted();
        }

        public void Handle(TelmeRia.Core.EventArgs.FreeSpins.End e)
        {
            if (IsStartBonusAfterFreeSpins)
            {
                CurrentResponse.IsBonus = true;
                // Clearing the previous response's free spins count makes the free-spins
                // condition, which checks current or previous count greater than 0, stop holding
                // once the bonus flag is restored.
                PreviousResponse.FreeSpins.Count = 0;
            }
        }

        public void Handle(TelmeRia.Slot.Events.BetEvents.BetChanged message) {
            // Progress is stored per bet id, so after a bet change the display jumps to the new
            // bet's value without animation.
            InitializeMultiplier(CurrentResponse);
        }

        public async void Handle(TelmeRia.Slot.Events.FooterEvents.BetChangeRequest message)
        {
            // Skipped cases apply the bet change at once.
            if (IsCanSkipPopup(message.BetChangeType))
            {
                message.ChangeBetAction.Invoke();
                return;
            }
            
            var activePopup = await ShowBetChangePopupAsync();
            // On false the request is dropped and the bet stays as it was. On true the change is
            // applied and later requests skip the popup until the next spin.
            if (activePopup)
            {
                message.ChangeBetAction.Invoke();
                _isBetChangePopupShown = true;
            }
        }
        
        private Task<bool> ShowBetChangePopupAsync()
        {
            return _machineOpenPopupManager.OpenPopupAsync<ChangeBetPopupController, Unit, bool>(Unit.Nothing, _stageHolder.CurrentStage.StageCancellationToken, BlockingActionCommandType.ChangeBetPopup, true);
        }

        private bool IsCurrentMultiplierHasProgress()
        {
            return GetBetProgress(CurrentResponse) > 0;
        }

        /// <summary>
        /// Stops any running indicator animation and posts "default" before the target state.
        /// Example: progress 3 gives "x3", and a bonus response without isCancelBonus gives
        /// "bonus".
        /// </summary>
        private void InitializeMultiplier(SpinResponse response, bool isCancelBonus = false)
        {
            var progress = GetBetProgress(response);
            _currentProgress = progress;
            _actionActivatorProvider.End();
            _multiplierNumbers.PostStateMachineEvent("default");
            _multiplierNumbers.PostStateMachineEvent(response.IsBonus && !isCancelBonus ? "bonus" : "x" + progress);
        }

        private int GetBetProgress(SpinResponse response)
        {
            var betId = MachineEnvironment.BetManager.BetId;
            // Example: with bet id 2 and entries {1: 4, 2: 1} the result is 1. A missing entry
            // gives 0.
            var multiplier = response.GetProgressFeature().FirstOrDefault(x => x.id == betId);
            return multiplier?.value ?? 0;
        }

        /// <summary>
        /// Both values are read for the current bet id. Example: previous 2 and current 3 give the
        /// animation "x2_to_x3". A reset to 0 in a bonus sends PopupIsOpened and plays
        /// "x2_to_bonus" between the configured delays, while a reset without a bonus plays "to_x0"
        /// with zero delays. Because _currentProgress is updated here, asking twice for the same
        /// change returns an empty action the second time.
        /// </summary>
        public AbstractIntervalAction GetChangeMultiplierAction()
        {
            var progress = GetBetProgress(CurrentResponse);
            var prevProgress = GetBetProgress(PreviousResponse);
            if (progress == _currentProgress)
                return new EmptyIntervalAction(0);

            _currentProgress = progress;
            if (progress == 0)
            {
                if (CurrentResponse.IsBonus)
                {
                    MachineEnvironment.EventAggregator.SendMessage<SlotEvents.PopupIsOpened>();
                }
                
                var toXAnim = _multiplierNumbers.GetAnimation(CurrentResponse.IsBonus ? "x" + prevProgress + "_to_bonus" : "to_x0");
                return new SequenceInterval(
                    new DelayAction(CurrentResponse.IsBonus ? _config.MultiplierFeature.DelayBeforeChangeToBonus : 0),
                    toXAnim,
                    new DelayAction(CurrentResponse.IsBonus ? _config.MultiplierFeature.DelayAfterChangeToBonus : 0)
                );
            }
            return _multiplierNumbers.GetAnimation("x" + prevProgress + "_to_x" + progress);
        }
        
        public AbstractIntervalAction GetImmediatelyChangeMultiplierAction()
        {
            // Wraps the fire-and-forget change so it can sit in an action sequence. The animation
            // then runs on the activator provider, not inside that sequence.
            return new Monosyne.Actions.FuncIntervalAction(ChangeMultiplier, true);
        }

        private void ChangeMultiplier()
        {
            _actionActivatorProvider.StartAction(GetChangeMultiplierAction());
        }

        /// <summary>
        /// Awaitable variant that lets callers wait until the animation ends.
        /// </summary>
        public Task ChangeMultiplierAsync()
        {
            return _actionLauncher.StartActionAsync(GetChangeMultiplierAction());
        }

        private void EnableMultipliers(SpinResponse response)
        {
            var progress = GetBetProgress(response);
            for (var i = 0; i < _multiplierIndicatorList.Count; i++)
            {
                // Example: with progress 2 and 5 free spins left, only position 2 is active.
                // Outside free spins every indicator is active.
                var isLocked = response.FreeSpins.Count > 0 && i != progress;
                _multiplierIndicatorList[i].PostStateMachineEvent(isLocked ? "locked" : "active");
            }
        }

        public override void Dispose()
        {
            // The launcher is null-checked because it exists only after Initialize.
            _actionLauncher?.Dispose();
            base.Dispose();
        }

        private bool IsWin()
        {
            return CurrentResponse.WinLines.Count > 0;
        }

        public void Run(Awaiter<bool> awaiter)
        {
            // The numbers are refreshed on every run. The multiplier changes here only on spins
            // with no win lines and no free spins activity.
            _slotHelper.UpdateMultipliers(_multiplierNumbers, CurrentResponse);
            if (IsWin() || _freeSpinsDetector.IsActive(null, CurrentResponse, PreviousResponse))
                return;

            ChangeMultiplier();
        }
    }
}
