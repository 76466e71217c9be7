/*
 * Runs the domino progress feature on base-game spins: it reads the first progressive state of
 * each spin response, tracks the progress the panel shows against the progress the server reports,
 * flies newly earned dominoes from reel cells into the panel, and on a completed board shows the
 * congratulation and map popups, plus the prize popup and a win event when a line ends. Initialize
 * builds the animation provider, popup controller and action launcher that Run uses. The first
 * game start loads the panel and starts the countdown timer, and the timer's completion clears the
 * panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components.DominoFeature.Animation;
using TelmeRia.Shared.Slot.Components.DominoFeature.Panel;
using TelmeRia.Shared.Slot.Components.DominoFeature.Timer;
using TelmeRia.Shared.Slot.Components.PopupsComponents;
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.PopupsComponents;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils;
using ReelsEngine.V2ToV3Migration;
using TypeExtensions = Monosyne.Ext.TypeExtensions;

namespace TelmeRia.Shared.Slot.Components.DominoFeature
{
    internal class DominoFeatureComponent : SlotComponent, IRunnerComponent
    {
        /// <summary>
        /// Symbol id whose reel cells are skipped when picking start cells for dominoes.
        /// </summary>
        private const int ExcludedSymbolId = 1;

        private readonly DominoPanelComponent _panel;
        private readonly DominoTimerComponent _timer;

        /// <summary>
        /// Index into MultiReelsConfigs whose symbol size maps a (reel, row) cell to a screen
        /// position.
        /// </summary>
        private readonly int _featureEngineId;

        private MultiEngineMachineEnvironment _multiEngineEnvironment;
        private IEventAggregator _eventAggregator;
        private SlotPopupController _popupController;
        private ActionLauncher _actionLauncher;
        private DominoAnimationProvider _animationProvider;

        /// <summary>
        /// Progress the panel currently shows; GetDominoesStartPositions advances it to
        /// _newProgress once the flying dominoes are chosen.
        /// </summary>
        private int _currentProgress;
        /// <summary>
        /// Progress reported by the latest stop response, set in ParseProgressiveStates; it is also
        /// the checkpoint key that GetWinAmount looks up.
        /// </summary>
        private int _newProgress;
        /// <summary>
        /// Board length from the progressive state; panel progress at or above it marks a finished
        /// board, so the next progress starts a new count.
        /// </summary>
        private int _progressiveSize;
        /// <summary>
        /// Mirrors the panel's enabled state; when it is false on a spin with an active
        /// progressive, ParseProgressiveStates resets the panel to empty.
        /// </summary>
        private bool _isFeatureEnabled;

        /// <summary>
        /// Maps a checkpoint coordinate (a progress value) to its average-bet multiplier, filled
        /// once from the first active progressive state.
        /// </summary>
        private readonly Dictionary<int, int> _progressiveMultipliers = new Dictionary<int, int>();

        public DominoFeatureComponent(DominoPanelComponent panel, DominoTimerComponent timer, int featureEngineId)
        {
            _panel = panel;
            _timer = timer;
            _featureEngineId = featureEngineId;
        }

        public override void Initialize()
        {
            base.Initialize();

            // The cast throws if the environment is not a multi-engine one, and it is needed for
            // MultiReelsConfigs and MultiResponseHolder.
            _multiEngineEnvironment = (MultiEngineMachineEnvironment) MachineEnvironment;
            _eventAggregator = MachineEnvironment.EventAggregator;

            // Both the domino controls and the fly target come from the domino_animation_holder
            // node, so that node must exist in the slot scene.
            var animationControls = CreateDominoes();
            _animationProvider = new DominoAnimationProvider(_panel, animationControls, GetTargetFlyPosition());

            _popupController = new SlotPopupController(_eventAggregator);
            // Feature animations run on the game's frame pulse and stop with the machine's
            // cancellation token.
            _actionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse, MachineEnvironment.CancellationTokenSource);
        }

        public override void Subscribe()
        {
            base.Subscribe();

            // OnGameStarted removes itself, so loading the panel and starting the timer happen
            // only on the first InitGame entry.
            GameStateMachine.InitGame.ParamedEntered += OnGameStarted;
            MachineEnvironment.GameScene.ActiveChanged += OnActiveChanged;

            _timer.Complete += OnTimerCompleted;
        }

        public override void Unsubscribe()
        {
            // The null check lets Unsubscribe run when no state machine is set; the other handlers
            // are removed without a check.
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.ParamedEntered -= OnGameStarted;
            }

            MachineEnvironment.GameScene.ActiveChanged -= OnActiveChanged;

            _timer.Complete -= OnTimerCompleted;

            base.Unsubscribe();
        }

        private void OnActiveChanged(GameComponent pulser)
        {
            if (_actionLauncher != null)
            {
                // Pauses running domino animations while the game scene is inactive and resumes
                // them when it becomes active again.
                _actionLauncher.Pause = !pulser.Active;
            }
        }

        private void OnGameStarted(SpinResponse current, SpinResponse previous)
        {
            GameStateMachine.InitGame.ParamedEntered -= OnGameStarted;

            InitProgress(current);

            // The countdown starts only after the panel is loaded; when it completes,
            // OnTimerCompleted clears the panel.
            _timer.Start();
        }

        private void OnTimerCompleted()
        {
            DeInitPanel();
        }

        /// <summary>
        /// Loads the panel from a spin response. Without an active progressive state, the panel is
        /// cleared. With reInit, or when the spin has no domino feature, progress is reset to 0 and
        /// the panel starts empty, so every domino of a later spin flies in. Otherwise the panel
        /// gets the path and the position within the current line, which is progress modulo
        /// DominoesAmountInLine.
        /// </summary>
        private void InitProgress(SpinResponse spinResult, bool reInit = false)
        {
            var progressive = GetProgressiveState(spinResult);
            if (progressive == null || !progressive.active)
            {
                DeInitPanel();
                return;
            }

            InitCheckpoints(progressive);

            SetPanelState(true);

            _currentProgress = progressive.currentProgress;
            _progressiveSize = progressive.progressiveSize;

            var dominoList = GetFeatureItem()?.dominoPath;
            if (dominoList == null || reInit)
            {
                _currentProgress = 0;
                _panel.InitPanel(new List<int>(), 0);
                return;
            }

            _panel.InitPanel(dominoList, _currentProgress % DominoConstants.DominoesAmountInLine);
        }

        /// <summary>
        /// Hides the panel and zeroes both progress values so the next activation counts from
        /// scratch, then clears the panel's contents.
        /// </summary>
        private void DeInitPanel()
        {
            SetPanelState(false);

            _currentProgress = _newProgress = 0;

            _panel.ResetPanel();
        }

        /// <summary>
        /// Runs only while the dictionary is empty, so the multipliers come from the first active
        /// state seen. Only COLLECT_AVG_BET_MULTIPLIER_PRIZE checkpoints are kept, and the first
        /// one for each coordinate wins. A value that fails int.TryParse is stored as 0, which
        /// gives no prize.
        /// </summary>
        private void InitCheckpoints(ProgressiveState progressive)
        {
            if (_progressiveMultipliers.Count != 0)
            {
                return;
            }

            foreach (var checkpoint in progressive.checkpoints)
            {
                if (checkpoint.winType == "COLLECT_AVG_BET_MULTIPLIER_PRIZE" && !_progressiveMultipliers.ContainsKey(checkpoint.coordinate))
                {
                    int.TryParse(checkpoint.value, out var multiplier);

                    _progressiveMultipliers.Add(checkpoint.coordinate, multiplier);
                }
            }
        }

        /// <summary>
        /// Called at each stop. A missing state changes nothing and an inactive one clears the
        /// panel. An active one stores the server progress in _newProgress, but first resets the
        /// panel to empty if the panel was disabled.
        /// </summary>
        private void ParseProgressiveStates(SpinResponse spinResult)
        {
            var progressive = GetProgressiveState(spinResult);
            if (progressive == null)
            {
                return;
            }

            if (progressive.active)
            {
                if (!_isFeatureEnabled)
                {
                    InitProgress(spinResult, reInit: true);
                }

                _newProgress = progressive.currentProgress;

                return;
            }

            DeInitPanel();
        }

        /// <summary>
        /// The 'as' cast yields null when ProgressiveStates is not a List&lt;ProgressiveState&gt;,
        /// and FirstOrDefault yields null for an empty list; callers treat both as having no
        /// progressive.
        /// </summary>
        private ProgressiveState GetProgressiveState(SpinResponse spinResult)
        {
            var progressiveList = spinResult.ProgressiveStates as List<ProgressiveState>;
            return progressiveList?.FirstOrDefault();
        }

        /// <summary>
        /// Runner entry point for each stop. Spins where the current or previous response has free
        /// spins are skipped before the awaiter is referenced. AddRef before the try and Release in
        /// finally keep the awaiter held for the whole animation and popup sequence. This includes
        /// cancellation, which the catch absorbs.
        /// </summary>
        public async void Run(Awaiter<bool> awaiter)
        {
            if (GameStateMachine.Stop.CurrentResponse.CurrentFreeSpins != 0 || GameStateMachine.Stop.PreviousResponse.CurrentFreeSpins != 0)
            {
                return;
            }

            ParseProgressiveStates(GameStateMachine.Stop.CurrentResponse);

            awaiter.AddRef();
            try
            {
                var dominoesStartPositions = GetDominoesStartPositions();
                // With no dominoes there is nothing to animate, so no popup-open message is sent;
                // the finally block still releases the awaiter.
                if (!dominoesStartPositions.Any())
                {
                    return;
                }

                _eventAggregator.SendMessage<SlotEvents.PopupIsOpened>();

                // A ref argument cannot be captured by lambdas or async code, so GetFlyingAction
                // sets needShowPopup before it returns, ahead of the await.
                var needShowPopup = false;

                // run fly action animation
                await _actionLauncher.StartActionAsync(_animationProvider.GetFlyingAction(dominoesStartPositions, ref needShowPopup));

                if (needShowPopup) // complete board
                {
                    // Each popup step checks cancellation first, so a cancelled machine skips the
                    // remaining popups and lands in the catch.
                    ThrowIfCancellationRequested();
                    await ShowCongratulationPopup();
                    ThrowIfCancellationRequested();
                    await ShowMapPopup(true);

                    // Only a completed line (progress an exact multiple of the line length) gives
                    // the prize; a board within the line shows the congratulation and the map.
                    if (_currentProgress % DominoConstants.DominoesAmountInLine == 0)
                    {
                        ThrowIfCancellationRequested();
                        var winAmount = GetWinAmount();
                        await ShowPrizePopup(winAmount);
                        _eventAggregator.SendMessage(new SlotEvents.Win(winAmount, 0));
                    }

                    // The panel increment runs after the popups, whether or not a prize was shown.
                    await _actionLauncher.StartActionAsync(_animationProvider.GetPanelIncrementAction());
                }

                _eventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
            }
            catch (OperationCanceledException)
            {
                // Do nothing
            }
            finally
            {
                awaiter.Release();
            }
        }

        /// <summary>
        /// Finds the multiplier for the checkpoint at _newProgress and scales the average bet of
        /// the first checkpoint in the current stop response; progress with no checkpoint pays 0.
        /// The cast applies to averageBet alone, so the product is computed in long: an average bet
        /// of 200 with multiplier 50 gives 10000.
        /// </summary>
        private long GetWinAmount()
        {
            if (!_progressiveMultipliers.ContainsKey(_newProgress))
            {
                return 0;
            }

            var averageBet = GetProgressiveState(GameStateMachine.Stop.CurrentResponse).checkpoints.First().averageBet;
            var multiplier = _progressiveMultipliers[_newProgress];

            return (long) averageBet * multiplier;
        }

        /// <summary>
        /// Takes the first feature with trigger type DOMINO_FEATURE from SpinResult and returns its
        /// first value; Cast throws if that value is not a DominoFeatureItem, and First throws if
        /// values is empty.
        /// </summary>
        private DominoFeatureItem GetFeatureItem()
        {
            var feature = SpinResult.features.FirstOrDefault(x => x.triggerType == "DOMINO_FEATURE");
            if (feature == null)
            {
                return null;
            }

            return feature.values.Cast<DominoFeatureItem>().First();
        }

        /// <summary>
        /// Builds (center position, domino value, flies-to-panel) entries, each on a distinct
        /// random reel cell; an empty list makes Run do nothing.
        /// </summary>
        private List<Tuple<Vector2D, int, bool>> GetDominoesStartPositions()
        {
            var resultList = new List<Tuple<Vector2D, int, bool>>();
            var dominoFeatureItem = GetFeatureItem();
            if (dominoFeatureItem == null)
            {
                return resultList;
            }

            var newDominoesCount = 0;
            // New dominoes are the progress gain, e.g. panel 3 and server 5 give 2. After a
            // finished board (panel at or past the size), the server progress alone is the count
            // and the panel restarts from it, e.g. size 20, panel 20, server 2 gives 2. Otherwise
            // the count is 0.
            if (_newProgress > _currentProgress)
            {
                newDominoesCount = _newProgress - _currentProgress;
            }
            else if (_currentProgress >= _progressiveSize)
            {
                newDominoesCount = _currentProgress = _newProgress;
            }
            else if (_newProgress >= _progressiveSize)
            {
                newDominoesCount = _progressiveSize - _newProgress;
            }

            // A negative count, or one longer than the domino path, returns no entries;
            // _currentProgress then stays unchanged, except on the finished-board branch, which
            // has already assigned it.
            if (newDominoesCount < 0 || dominoFeatureItem.dominoPath.Count - newDominoesCount < 0)
            {
                return resultList;
            }

            // Progress advances here, before any animation, so the next comparison starts from the
            // server value.
            _currentProgress = _newProgress;

            var allDominoesCount = dominoFeatureItem.dominoPath.Count;
            // The flying dominoes are the last newDominoesCount values of the path, e.g. a 7-value
            // path with count 2 takes indexes 5 and 6.
            var dominoesToFlyIntoPanel = new List<int>(dominoFeatureItem.dominoPath.GetRange(allDominoesCount - newDominoesCount, newDominoesCount));
            var noFlyDominoes = dominoFeatureItem.generatedValues;

            var possiblePositions = GetPossibleDominoPositions();
            for (int i = 0; i < dominoesToFlyIntoPanel.Count; i++)
            {
                var position = possiblePositions.RandomElement();
                possiblePositions.Remove(position);
                var dominoValue = dominoesToFlyIntoPanel[i];

                // Remove drops only the first equal value, so a flying domino is not also placed
                // as a static one.
                noFlyDominoes.Remove(dominoValue);

                resultList.Add(CreateDominoStartPositionData(dominoValue, position, true));
            }

            // The remaining generated values take the leftover cells and are marked not to fly.
            for (int i = 0; i < noFlyDominoes.Count; i++)
            {
                var position = possiblePositions.RandomElement();
                possiblePositions.Remove(position);
                var dominoValue = noFlyDominoes[i];

                resultList.Add(CreateDominoStartPositionData(dominoValue, position, false));
            }

            return resultList;
        }

        /// <summary>
        /// Converts a (reel, row) cell to its center in pixels on the feature engine's symbol grid,
        /// e.g. symbol size 200x150 at reel 2, row 1 gives (500, 225).
        /// </summary>
        private Tuple<Vector2D, int, bool> CreateDominoStartPositionData(int dominoId, Tuple<int, int> position, bool needFlyToPanel)
        {
            var symbolSize = _multiEngineEnvironment.MultiReelsConfigs[_featureEngineId].SymbolSize;
            return new Tuple<Vector2D, int, bool>(new Vector2D(symbolSize.X * position.Item1 + symbolSize.X / 2.0f, symbolSize.Y * position.Item2 + symbolSize.Y / 2.0f), dominoId, needFlyToPanel);
        }

        /// <summary>
        /// Lists every (reel, row) cell of the first sub-view whose symbol id is not
        /// ExcludedSymbolId; GetDominoesStartPositions removes cells as it uses them, so no two
        /// dominoes share a cell.
        /// </summary>
        private List<Tuple<int, int>> GetPossibleDominoPositions()
        {
            var resultList = new List<Tuple<int, int>>();

            var subviewList = _multiEngineEnvironment.MultiResponseHolder.SubViewReels.First();
            for (var reelIndex = 0; reelIndex < subviewList.Count; reelIndex++)
            {
                var symbolsReel = subviewList[reelIndex];
                for (int symbolIndex = 0; symbolIndex < symbolsReel.Count; symbolIndex++)
                {
                    var symbol = symbolsReel[symbolIndex];
                    if (symbol == ExcludedSymbolId)
                    {
                        continue;
                    }

                    resultList.Add(new Tuple<int, int>(reelIndex, symbolIndex));
                }
            }

            return resultList;
        }
        
        /// <summary>
        /// Creates one common and one gold domino control, parents them under the animation holder
        /// and returns them in that order.
        /// </summary>
        private List<DominoUiControl> CreateDominoes()
        {
            var holder = MachineEnvironment.SlotScene.FindById<AbstractNode>("domino_animation_holder");

            var animationControls = new List<DominoUiControl>();
            animationControls.Add(MachineEnvironment.SlotUiControlFactory.CreateAndInitialize<DominoUiControl>("common"));
            animationControls.Add(MachineEnvironment.SlotUiControlFactory.CreateAndInitialize<DominoUiControl>("gold"));
            animationControls.ForEach(item => holder.AddChild(item));

            return animationControls;
        }

        /// <summary>
        /// The fly target is the center of the holder's bounding rectangle.
        /// </summary>
        private Vector2D GetTargetFlyPosition()
        {
            var positionNode = MachineEnvironment.SlotScene.FindById<AbstractNode>("domino_animation_holder");
            return TypeExtensions.GetMidpoint(positionNode.BoundingRect);
        }

        private async Task ShowCongratulationPopup()
        {
            var popup = await MachineEnvironment.SlotUiControlFactory.CreateAndInitializeAsync<DominoCompleteBoardPopup>(MachineEnvironment.CancellationTokenSource.Token);
            await _popupController.ShowAsyncV3(popup);
        }

        /// <summary>
        /// Returns the event's own Task, so the caller waits until whatever handles ShowMapEvent
        /// completes that task, not just until the message is sent.
        /// </summary>
        private Task ShowMapPopup(bool needAnim = false)
        {
            var mapEvent = new DominoEvents.ShowMapEvent(needAnim);
            _eventAggregator.SendMessage(mapEvent);

            return mapEvent.Task;
        }

        private async Task ShowPrizePopup(long winAmount)
        {
            var popup = await MachineEnvironment.SlotUiControlFactory.CreateAndInitializeAsync<InnerJackpotPopupWithSkipV3>(MachineEnvironment.CancellationTokenSource.Token, "slot/popups/jackpot/scene.object");
            popup.SetWin(winAmount);

            await _popupController.ShowAsyncV3(popup);
        }

        /// <summary>
        /// Keeps _isFeatureEnabled in step with the panel so ParseProgressiveStates knows when a
        /// reset is needed.
        /// </summary>
        private void SetPanelState(bool enabled)
        {
            _panel.EnablePanel(enabled);
            _isFeatureEnabled = enabled;
        }

        private void ThrowIfCancellationRequested()
        {
            MachineEnvironment.CancellationTokenSource.Token.ThrowIfCancellationRequested();
        }

        /// <summary>
        /// The launcher is created in Initialize, so Dispose expects Initialize to have run.
        /// </summary>
        public override void Dispose()
        {
            _actionLauncher.Dispose();

            base.Dispose();
        }
    }
}
