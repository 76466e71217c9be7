/*
 * Keeps the jackpot panel, the goblin progress bar and the jackpot and presents popups in step
 * with the progressive state carried by spin responses. The jackpot shown is the average bet times
 * the line count times a multiplier, which is taken from a progressive checkpoint or defaults to
 * 1. Initialize seeds every value from the start-game response, and the MakeRequest exit handler
 * and AverageBetChanged refresh the bet-based amount. Run, called as a runner after a spin,
 * re-reads progress and detects a progress wrap to play the win popups while holding the awaiter
 * open. Free-spin events switch the panel state and set FreeSpinsEndAction for other code to play
 * when free spins end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.EventArgs;
using FreeSpins = TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Popups.Jackpot;
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.ReelNetAPI.Providers;
using TelmeRia.Slot.Slot.Slot203;
using TelmeRia.Slot.SlotCommon.Slot203;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API;
using Slots.Common.API.Model.Machine;
using Slots.Common.API.Model.UserInfo;
using Slots.Common.BlockingAction;
using Slots.Common.StagesBase;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot234.Progressive
{
    /// <summary>
    /// Shows the current jackpot and the jackpot progress.
    /// </summary>
    public class Slot203JackpotPanelProgressiveComponent
        : ListenerSlotComponent,
          IRunnerComponent,
          IListener<Slot203Events.JackpotWin>,
          IListener<Slot203Events.AverageBetChanged>,
          IListener<FreeSpins.Start>,
          IListener<FreeSpins.End>,
          IListener<FreeSpins.Recovery>,
          IListener<SlotEvents.ProgressiveBonusCompleted>
    {
        /// <summary>
        /// Starts as an empty zero-length action. It becomes the presents popup's show animation on
        /// a last free spin with the goblin bonus locked, and it is reset to empty when free spins
        /// start or recover.
        /// </summary>
        public AbstractIntervalAction FreeSpinsEndAction { get; private set; } = new EmptyIntervalAction(0);

        private AbstractNode _goblinProgress;
        private ProgressBarNode _goblinProgressBar;

        private BitmapTextNode _jackpotText;
        private BitmapTextNode _collectText;
        private BitmapTextNode _collectCompletedText;
        private BitmapTextNode _tooltipBonusGoblinsCount;

        private AbstractNode _presentsInfoPopup;
        private AbstractNode _jackpotInfoPopup;
        private AbstractNode _jackpotWinPopup;
        private AbstractNode _jackpotPanel;

        /// <summary>
        /// Max and current progress are copied from the jackpot progressive state by
        /// ParseProgressiveState.
        /// </summary>
        private int _maxProgress;
        private int _currentProgress;
        private double _averageBet;
        /// <summary>
        /// Stays at 1.0 until a start response carries checkpoints, so the jackpot falls back to
        /// the plain total bet.
        /// </summary>
        private double _multiplier = 1.0d;

        private readonly Slot203Config _slotConfig;
        private readonly Slot203Helper _slotHelper;
        private readonly IMachineOpenPopupManager _machineOpenPopupManager;
        private readonly IStageHolder _stageHolder;
        private readonly IActivityFreeSpinsDetector _detector = new FreeSpinsActivityEngineDetector();
        /// <summary>
        /// Created in Initialize on the game's frame pulse and paused while the game scene is
        /// inactive.
        /// </summary>
        private ActionLauncher _actionLauncher;

        public Slot203JackpotPanelProgressiveComponent(
            Slot203Config config,
            Slot203Helper slotHelper,
            IMachineOpenPopupManager machineOpenPopupManager,
            IStageHolder stageHolder)
        {
            _slotConfig = config;
            _slotHelper = slotHelper;
            _machineOpenPopupManager = machineOpenPopupManager;
            _stageHolder = stageHolder;
        }

        public override void Initialize()
        {
            base.Initialize();
            InitializeJackpotPanel();
            // Order matters here. Nodes are looked up first, the bet and multiplier are set before
            // UpdateJackpot, progress is parsed before its texts are formatted, and the bar range
            // is set before its value.
            _actionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse);

            SpinResponse response = MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse;

            UpdateAverageBet(response.GetAverageBet());

            UpdateMultiplier(response.ProgressiveStates);

            ParseProgressiveState(response.ProgressiveStates);

            SetupJackpotProgressSize();

            UpdateJackpot();

            SetupGoblinsProgressBar();

            UpdateGoblinsProgressBar(response);

            ShowGoblinsProgress(response);
        }

        private void InitializeJackpotPanel()
        {
            _jackpotPanel = MachineEnvironment.SlotScene.FindById<AbstractNode>("jackpot");
            _goblinProgress = MachineEnvironment.SlotScene.FindById<AbstractNode>("progress_goblin");
            _goblinProgressBar = _goblinProgress.FindById<ProgressBarNode>("progress");
            _jackpotText = _jackpotPanel.FindById<BitmapTextNode>("jackpot_txt");
            _collectText = _jackpotPanel.FindById<BitmapTextNode>("progress_size_txt");
            _collectCompletedText = _jackpotPanel.FindById<BitmapTextNode>("progress_txt");
            _tooltipBonusGoblinsCount = MachineEnvironment.SlotScene.FindById<BitmapTextNode>("collect_goblin_txt");
            _jackpotInfoPopup = MachineEnvironment.SlotScene.FindById<AbstractNode>("info_jackpot_popup");
            _jackpotWinPopup = MachineEnvironment.SlotScene.FindById<AbstractNode>("tooltip_win_jackpot");
            _presentsInfoPopup = MachineEnvironment.SlotScene.FindById<AbstractNode>("info_presents_popup");
        }

        public override void Subscribe()
        {
            base.Subscribe();

            MachineEnvironment.GameScene.ActiveChanged += OnActiveChanged;
            // When there is no state machine, MakeRequest exits are not observed and the jackpot
            // refreshes only through AverageBetChanged.
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.Exited += OnMakeRequest;
            }
        }

        private void SetupJackpotProgressSize()
        {
            // The config template receives _maxProgress as argument 0.
            _collectText.TextRenderer.Text = string.Format(_slotConfig.FreeSpins.CollectTemplate, _maxProgress);
        }

        /// <summary>
        /// With useMax, the completed text is formatted as full, for example with arguments (10,
        /// 10) instead of (0, 10) right after a wrap. The same jackpot string is written to both
        /// the panel and the win popup.
        /// </summary>
        private void UpdateJackpot(bool useMax = false)
        {
            string jackpotString = GetJackpot().ToCommaSeparatedString();

            _jackpotText.TextRenderer.Text = jackpotString;
            _jackpotWinPopup.FindById<BitmapTextNode>("jackpot_txt").TextRenderer.Text = jackpotString;

            int progress = useMax ? _maxProgress : _currentProgress;
            _collectCompletedText.TextRenderer.Text = string.Format(_slotConfig.FreeSpins.CollectCompletedTemplate, progress, _maxProgress);
        }

        private void SetupGoblinsProgressBar()
        {
            _goblinProgressBar.Numeric.Min = 0;
            // The bar range is fixed at 0 to 7. The tooltip shows what remains, so a count of 3
            // puts the bar at 3 and the text at "4".
            _goblinProgressBar.Numeric.Max = 7;
        }

        private void UpdateGoblinsProgressBar(SpinResponse spinResponse)
        {
            int value = spinResponse.GetCountFeature().count;

            _goblinProgressBar.Numeric.Value = value;
            _tooltipBonusGoblinsCount.TextRenderer.Text = (7 - value).ToString();
        }

        private void ShowGoblinsProgress(SpinResponse response)
        {
            bool hasFreeSpins = response.FreeSpins.Count > 0;
            // Posts "default" every time before choosing, so the node moves to default before a
            // possible "hide". It hides when the goblin bonus is locked or the response has free
            // spins.
            _goblinProgress.PostStateMachineEvent("default");
            _goblinProgress.PostStateMachineEvent((IsGoblinBonusLocked(response) || hasFreeSpins) ? "hide" : "default");
        }

        private void HideGoblinsProgress()
        {
            _goblinProgress.PostStateMachineEvent("hide");
        }

        private void ShowProgressLeftPopup(bool isJackpotPopupShowed)
        {
            SpinResponse response = CurrentResponse;
            SpinResponse prevResponse = PreviousResponse;

            bool isLastFreeSpin = _detector.IsLastFreeSpin(response, prevResponse);

            if (isLastFreeSpin && IsGoblinBonusLocked(response) && !isJackpotPopupShowed)
            {
                // Remaining presents are max minus current, so 10 and 6 give "4".
                _presentsInfoPopup.FindById<BitmapTextNode>("presents_left_text").TextRenderer.Text = (_maxProgress - _currentProgress).ToString();
                FreeSpinsEndAction = _presentsInfoPopup.GetAnimation("show");
            }
        }

        private void UpdateMultiplier(IList states)
        {
            ProgressiveState jackpotState = GetJackpotProgressState(states);

            // When checkpoints are null, the previous multiplier is kept rather than reset to 1.
            if (jackpotState.checkpoints != null)
            {
                _multiplier = GetMultiplier(jackpotState);
            }
        }

        private void ParseProgressiveState(IList states)
        {
            ProgressiveState jackpotState = GetJackpotProgressState(states);

            _maxProgress = jackpotState.progressiveSize;
            _currentProgress = jackpotState.currentProgress;
        }

        public void Handle(FreeSpins.End message)
        {
            _jackpotPanel.PostStateMachineEvent("fs");
            ShowGoblinsProgress(CurrentResponse);
        }

        public void Handle(FreeSpins.Start message)
        {
            // Only a start message with CurrentFreeSpins of 0 or less switches the panel. A
            // recovery always switches it.
            if (message.CurrentFreeSpins > 0)
            {
                return;
            }

            PostStatesOnFreeSpinsStart();
        }

        public void Handle(FreeSpins.Recovery message)
        {
            PostStatesOnFreeSpinsStart();
        }

        public void Handle(SlotEvents.ProgressiveBonusCompleted message)
        {
            // The start-game payload's last spin result is converted to the internal response type
            // so the bar and tooltip can be refreshed from it.
            SpinResponse response = SpinResponseProvider.ToInternalSpinResponse(message.StartGame.lastSpinResult);
            UpdateGoblinsProgressBar(response);
        }

        private void PostStatesOnFreeSpinsStart()
        {
            _jackpotPanel.PostStateMachineEvent("fs");
            FreeSpinsEndAction = new EmptyIntervalAction(0);
            HideGoblinsProgress();
        }

        // ReSharper disable once UnusedMember.Local
        private void UpdateOnProgressiveBonusCompleted(SlotEvents.ProgressiveBonusCompleted message)
        {
            SpinResponse response = SpinResponseProvider.ToInternalSpinResponse(message.StartGame.lastSpinResult);
            UpdateGoblinsProgressBar(response);
        }

        private void OnMakeRequest()
        {
            // Runs when the MakeRequest state exits, and takes the average bet from the response
            // current at that point.
            UpdateAverageBet(CurrentResponse.GetAverageBet());
            UpdateJackpot();
        }

        public async void Run(Awaiter<bool> awaiter)
        {
            // Progress is re-read first so the later texts and the presents count use the current
            // response.
            ParseProgressiveState(CurrentResponse.ProgressiveStates);

            // AddRef keeps the runner waiting across the awaited popups until the matching Release
            // at the end.
            awaiter.AddRef();

            // The end is reached when progress goes down, for example from 9 to 0, which is
            // treated as completing the jackpot progress.
            bool isEnd = IsEndOfJackpotProgressReached(PreviousResponse, CurrentResponse);

            if (isEnd)
            {
                DisableControls();

                // Shows the progress as full while the popups play. The plain UpdateJackpot
                // afterwards shows the real current value.
                UpdateJackpot(useMax: true);

                bool isFirstTimeProgressFinished = IsFirstTimeProgressFinished(PreviousResponse, CurrentResponse);

                // The jackpot info popup plays only on the spin where the goblin bonus goes from
                // locked to unlocked. The win popup plays on every wrap.
                if (isFirstTimeProgressFinished)
                {
                    await _actionLauncher.StartActionAsync(_jackpotInfoPopup.GetAnimation("show"));
                }

                await _actionLauncher.StartActionAsync(_jackpotWinPopup.GetAnimation("show"));
            }

            UpdateJackpot();

            SpinResponse response = CurrentResponse;
            SpinResponse prevResponse = PreviousResponse;

            bool isLastFreeSpin = _detector.IsLastFreeSpin(response, prevResponse);

            // The presents popup is not queued on a spin that also completed the jackpot progress.
            if (isLastFreeSpin && IsGoblinBonusLocked(response) && !isEnd)
            {
                _presentsInfoPopup.FindById<BitmapTextNode>("presents_left_text").TextRenderer.Text = (_maxProgress - _currentProgress).ToString();
                FreeSpinsEndAction = _presentsInfoPopup.GetAnimation("show");
            }

            awaiter.Release();
        }

        public async void Handle(Slot203Events.JackpotWin message)
        {
            // The jackpot is computed when the message arrives, and the user's level and status
            // are applied only after the popup task completes.
            await ShowBonusJackpotPopupAsync(GetJackpot());
            UpdateUserBalance(message.UserLevel, message.UserStatus);
        }

        private void UpdateUserBalance(UserLevel userLevel, UserStatus userStatus)
        {
            MachineEnvironment.GameSession.UpdateData(userLevel, userStatus);
        }

        private async Task<bool> ShowJackpotWinPopup()
        {
            // Repeats the wrap check and popup steps of Run, and returns whether the end was
            // reached.
            bool isEnd = IsEndOfJackpotProgressReached(PreviousResponse, CurrentResponse);

            if (isEnd)
            {
                DisableControls();

                UpdateJackpot(true);

                bool isFirstTimeProgressFinished = IsFirstTimeProgressFinished(PreviousResponse, CurrentResponse);

                if (isFirstTimeProgressFinished)
                {
                    await _actionLauncher.StartActionAsync(_jackpotInfoPopup.GetAnimation("show"));
                }

                await _actionLauncher.StartActionAsync(_jackpotWinPopup.GetAnimation("show"));
            }

            return isEnd;
        }

        private Task ShowBonusJackpotPopupAsync(double jackpot)
        {
            // The popup receives the jackpot value and the current stage's cancellation token. It
            // is opened with JumpContinue and as unique.
            return _machineOpenPopupManager.OpenPopupAsync<InnerJackpotPopupController<InnerJackpotPopupWithSkipV3>, double, Unit>(jackpot, _stageHolder.CurrentStage.StageCancellationToken, BlockingActionCommandType.JumpContinue, isUnique: true);
        }

        private void DisableControls()
        {
            // Posts the same PopupIsOpened message that the reel-format component uses to disable
            // controls.
            MachineEnvironment.EventAggregator.SendMessageAsync<SlotEvents.PopupIsOpened>();
        }

        private bool IsFirstTimeProgressFinished(SpinResponse previousResponse, SpinResponse currentResponse)
        {
            return IsGoblinBonusLocked(previousResponse) && !IsGoblinBonusLocked(currentResponse);
        }

        private ProgressiveState GetJackpotProgressState(IList states)
        {
            // First() throws when no state matches the configured jackpot progressive id.
            return _slotHelper.GetProgressStates(states, _slotConfig.FreeSpins.JackpotProgressiveId).First();
        }

        private bool IsGoblinBonusLocked(SpinResponse response)
        {
            return _slotHelper.IsGoblinBonusLocked(response);
        }

        private double GetMultiplier(ProgressiveState state)
        {
            // ReSharper disable once PossibleNullReferenceException
            ProgressiveCheckpoint checkpoint = state.checkpoints.FirstOrDefault(x => x.winType == "COLLECT_AVERAGE_WITH_CURRENT_BET_MULTIPLIER_PRIZE");

            if (checkpoint != null)
            {
                return checkpoint.ValueAsDouble();
            }

            return 1d;
        }

        private void UpdateAverageBet(double averageBet)
        {
            _averageBet = averageBet;
        }

        private double GetBet()
        {
            // For example, an average bet of 2.5 on 20 lines gives 50, and a multiplier of 40 then
            // makes the jackpot 2000.
            return _averageBet * MachineEnvironment.BetManager.LinesCount;
        }

        private double GetJackpot()
        {
            return GetBet() * _multiplier;
        }

        private bool IsEndOfJackpotProgressReached(SpinResponse previousResponse, SpinResponse currentResponse)
        {
            ProgressiveState previousStates = GetJackpotProgressState(previousResponse.ProgressiveStates);

            // Both responses must carry a jackpot progressive state, because
            // GetJackpotProgressState calls First().
            return GetJackpotProgressState(currentResponse.ProgressiveStates).currentProgress < previousStates.currentProgress;
        }

        public void Handle(Slot203Events.AverageBetChanged message)
        {
            UpdateAverageBet(message.AverageBet);
            UpdateJackpot();
        }

        private void OnActiveChanged(GameComponent pulser)
        {
            // Frames stop advancing queued popup actions while the game scene is inactive.
            _actionLauncher.Pause = !pulser.Active;
        }

        public override void Unsubscribe()
        {
            // Removes the same handlers that Subscribe added, guarded by the same null check,
            // before base.Unsubscribe runs.
            MachineEnvironment.GameScene.ActiveChanged -= OnActiveChanged;

            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.Exited -= OnMakeRequest;
            }

            base.Unsubscribe();
        }
    }
}
