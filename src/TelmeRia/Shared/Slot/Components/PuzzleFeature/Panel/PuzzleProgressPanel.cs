/*
 * Drives the puzzle progress bar for one reel engine and opens the puzzle map popup over it.
 * Initialize builds the calculator, feature timer and view parameters from the server's
 * ProgressiveState. Each UpdateProgressAsync moves Current to the new count, scatters that many
 * progress icons over random reel cells and animates the view. When a prize checkpoint was
 * reached, it also opens PuzzleProgressPopup and credits the prize. The popup opens either
 * automatically, with the passed-checkpoint animation, or by a tap on the view, and the panel
 * keeps it until it is done; SetMinFeatureValue must be called before any popup opens, since both
 * show paths invoke that delegate.
 */
using System.Threading.Tasks;
using ZALVETIA.Common.UiPack.Scene.Schema.LateBinding;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Components.ProgressPanel;
using ReelsEngine;
using Slots.Common.API.Model.Machine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ZALVETIA.Common.UI.UserInterface.Popups;
using TelmeRia.Shared.Slot.Components.PuzzleFeature.Popup;
using Monosyne;

namespace TelmeRia.Shared.Slot.Components.PuzzleFeature.Panel;


class PuzzleProgressPanel : ProgressPanel<PuzzleProgressPanelView>
{
    /// <summary>
    /// Stays NotAllowed until Initialize sets it to Undefined. Deinitialize puts it back, and
    /// ActivateFeature changes it only when the new status differs.
    /// </summary>
    public PuzzleProgressFeatureStatus ProgressFeatureStatus { get; private set; } = PuzzleProgressFeatureStatus.NotAllowed;

    public const string StartMiniGame = "START_MINI_GAME";

    private readonly ISlotStateProvider _stateProvider;

    /// <summary>
    /// Index of this panel's engine, used to pick its reel config in a multi-engine environment and
    /// passed to the view parameters.
    /// </summary>
    private readonly int _featureEngineIndex;
    private IReelsConfig _reelEngineConfig;
    private PuzzleProgressPanelViewParameters _parameters;
    private PuzzleProgressFeatureTimer _featureTimer;
    private PuzzleProgressCalculator _calculator;
    
    private PuzzleProgressPopup _progressPuzzlePopup;
    private Func<double> _getMinFeatureActivationBet;

    private bool _isInitialized;
    /// <summary>
    /// Which puzzle picture the popup shows, taken as coinsPrizePool modulo
    /// _progressivePicturesCount, so with two pictures a pool of 7 gives picture 1.
    /// </summary>
    private int _pictureIndex;
    private readonly int _progressivePicturesCount;
    private readonly Random _random = new Random();

    public PuzzleProgressPanel(
        PuzzleProgressPanelView view,
        ISlotStateProvider stateProvider,
        List<int> progressIcons,
        int featureEngineIndex,
        int progressivePicturesCount = 2)
        : base(view, progressIcons)
    {
        _stateProvider = stateProvider;
        
        _featureEngineIndex = featureEngineIndex;
        _progressivePicturesCount = progressivePicturesCount;
    }

    public override void Initialize(ProgressiveState progressiveState, MachineEnvironment machineEnvironment)
    {
        // In a multi-engine environment the reel layout comes from this panel's engine; otherwise
        // the single ReelConfig is used. FindIcons later relies on its reel and line counts.
        var multiMachineEnv = machineEnvironment as MultiEngineMachineEnvironment;
        _reelEngineConfig = multiMachineEnv != null
            ? multiMachineEnv.MultiReelsConfigs[_featureEngineIndex]
            : machineEnvironment.ReelConfig;

        ProgressFeatureStatus = PuzzleProgressFeatureStatus.Undefined;

        // чекпоинты могут отсутствовать, даже после перехода на логику макс прогресса
        // Without checkpoints the calculator takes the whole lap as one piece.
        _calculator = new PuzzleProgressCalculator(progressiveState);

        // Current starts as the absolute progress; UpdateProgressAsync later keeps it between zero
        // and progressiveSize.
        Current = progressiveState.currentProgress;

        var gameStateMachine = machineEnvironment.GetGameStateMachine<IGameStateMachine<SpinResponse>>();
        _featureTimer = new PuzzleProgressFeatureTimer(gameStateMachine, machineEnvironment.EventAggregator);
        
        _parameters = new PuzzleProgressPanelViewParameters(machineEnvironment, _featureTimer, _featureEngineIndex);

        // The view starts with the position inside the current segment and that segment's size,
        // and a prize pool of zero.
        _view.Initialize(_parameters);
        _view.InitProgress(
            _calculator.GetRelativeProgress(Current),
            _calculator.GetNextProgressiveSize(Current),
            coinsPrizePool: 0);
        // Taps from the view go through OnOpenMapRequestedManual; Deinitialize removes this
        // handler.
        _view.OpenMapRequested += OnOpenMapRequestedManual;

        // The prize pool is truncated to int before the modulo, and _progressivePicturesCount must
        // be nonzero.
        _pictureIndex = (int)progressiveState.coinsPrizePool % _progressivePicturesCount;

        _isInitialized = true;
    }

    private void OnOpenMapRequestedManual(bool _)
    {
        // The map opens by tap only while the slot is idle and not in autospins, so it cannot open
        // over a running spin. No ProgressiveState is passed, which the non-animated path does not
        // read.
        if (!_stateProvider.IsAutospins && _stateProvider.IsIdle)
        {
            OnOpenMapRequested(false, null);
        }
    }

    public override void Reset(int size)
    {
        // The size argument is not used: the bar goes to zero against the segment size the
        // calculator reports for Current + 1.
        _view.InitProgress(0, _calculator.GetCurrentProgressiveSize(Current + 1), 0);
    }

    /// <summary>
    /// Builds and shows the popup, then waits for its ShowCompletionSource before disposing it, so
    /// callers that await this resume only after that.
    /// </summary>
    protected virtual async Task OnOpenMapRequested(bool openedAutomatically, ProgressiveState progressiveState)
    {
        _progressPuzzlePopup =
            await _parameters
                .MachineEnvironment
                .SlotUiControlFactory
                .CreateAndInitializeAsync<PuzzleProgressPopup>();

        // Must precede either Show call, since it creates the popup's countdown and action
        // launcher.
        _progressPuzzlePopup.PostInitialize(_featureTimer, _parameters.CancellationTokenSource);

        var passedCheckpointIndex = _calculator.GetPassedCheckpointIndex(Current);
        var nextProgressiveSize = _calculator.GetNextProgressiveSize(Current);
        var relativeProgress = _calculator.GetRelativeProgress(Current);
        var nextCheckpointIndex = _calculator.GetNextCheckpointIndex(Current);

        // Only the automatic path reads progressiveState, for the prize value in the tooltip, and
        // it also passes the segment just completed so the popup can animate it.
        if (openedAutomatically)
        {
            var passedProgressiveSize = _calculator.GetCurrentProgressiveSize(Current);
            _progressPuzzlePopup
                .ShowWithAnimation(
                    relativeProgress,
                    _getMinFeatureActivationBet.Invoke(),
                    nextProgressiveSize,
                    _pictureIndex,
                    nextCheckpointIndex,
                    passedProgressiveSize,
                    passedCheckpointIndex,
                    _calculator.GetPuzzleOpeningPrizeValue(Current, progressiveState));
        }
        else
        {
            _progressPuzzlePopup
                .ShowWithoutAnimation(
                    relativeProgress,
                    _getMinFeatureActivationBet.Invoke(),
                    nextProgressiveSize,
                    _pictureIndex,
                    nextCheckpointIndex);
        }

        // The popup goes to the popup system together with its completion source, which is awaited
        // next.
        _parameters
            .MachineEnvironment
            .EventAggregator
            .SendMessageAsync(new ShowPopupV3Event(_progressPuzzlePopup, _progressPuzzlePopup.ShowCompletionSource));

        await _progressPuzzlePopup.ShowCompletionSource.Task;

        // Clearing the field lets Deinitialize skip closing a popup that is already gone.
        _progressPuzzlePopup.Dispose();
        _progressPuzzlePopup = null;
    }

    public void Deinitialize()
    {
        // An open popup is closed through the field set by OnOpenMapRequested.
        ProgressFeatureStatus = PuzzleProgressFeatureStatus.NotAllowed;
        if (_view is not null)
        {
            _view.OpenMapRequested -= OnOpenMapRequestedManual;
            _progressPuzzlePopup?.Close();
            _view.Deinitialize();
        }
    }

    public override async Task<ProgressResult> UpdateProgressAsync(SpinResult spinResult, ProgressiveState progressiveState)
    {
        // Recomputed each spin because the prize pool can change between spins.
        _pictureIndex = (int)progressiveState.coinsPrizePool % _progressivePicturesCount;
        
        var progressResult = new ProgressResult();
        // How many points this spin added, which is also how many icons fly to the bar.
        var progressiveCount = progressiveState.currentProgress - Current;

        var progressiveIcons = FindIcons(spinResult, progressiveCount, _reelEngineConfig.ReelCount, _reelEngineConfig.LineCount);
        // Progress inside the current lap, e.g. 130 with progressiveSize 100 gives 30.
        var remainingIncrements = progressiveState.currentProgress % progressiveState.progressiveSize;

        var openPopupRequired = false;
        // A checkpoint paying an average-bet multiplier prize marks that the map must open
        // automatically after the bar animation.
        var checkPoints = progressiveState
            .checkpoints?
            .Where(x => x.winType == "COLLECT_AVG_BET_MULTIPLIER_PRIZE")
            .ToArray();
        if (checkPoints != null && checkPoints.Any())
        {
            openPopupRequired = true;
        }

        //если текущий прогресс не полный
        if (Current != progressiveState.progressiveSize)
        {
            // Current above the remainder means this spin wrapped past the end of the lap, e.g.
            // Current 90 and progress 110 of 100 gives remainder 10. With a mini game checkpoint
            // the bar stops full at 100 and the spin is flagged as a bonus; otherwise it restarts
            // at 10.
            if (Current > remainingIncrements && IsFeatureAvailable(progressiveState))
            {
                progressResult.IsBonus = true;

                // Dropping the first remainingIncrements icons leaves as many as filled the bar,
                // e.g. 20 icons minus 10 leaves the 10 that took it from 90 to 100.
                if (IsNeedSkipNextIcon)
                {
                    progressiveIcons = progressiveIcons.Skip(remainingIncrements)
                                                       .ToList();
                }

                Current = progressiveState.progressiveSize;
            }
            else
            {
                Current = remainingIncrements;
            }
        }
        else
        {
            // The bar was full after the previous spin, so it restarts from zero and only
            // remainingIncrements icons are shown, e.g. progress 105 of 100 shows 5.
            progressiveIcons = progressiveIcons.Take(remainingIncrements)
                                               .ToList();

            Current = remainingIncrements;
        }

        var relativeProgress = _calculator.GetRelativeProgress(Current);
        // True when Current sits exactly on a checkpoint boundary: the relative position wraps to
        // 0 although progress was made, as in 100/100 followed by 0/50.
        var isExactValueForOpenPuzzle = relativeProgress == 0 && Current > 0; // 100/100 и 0/50
        int currentProgressiveSize;
        int nextProgressiveSize;
        // On a boundary the bar shows the finished segment as full, size over size, instead of 0
        // of the next segment.
        if (isExactValueForOpenPuzzle)
        {
            currentProgressiveSize = _calculator.GetCurrentProgressiveSize(Current);
            nextProgressiveSize = currentProgressiveSize;

        }
        else
        {
            currentProgressiveSize = relativeProgress;
            nextProgressiveSize = _calculator.GetNextProgressiveSize(Current);
        }

        await _view.IncrementProgress(
            currentProgressiveSize,
            nextProgressiveSize,
            progressiveState.coinsPrizePool,
            progressiveIcons);

        // The map opens only for a prize checkpoint with nonzero progress, and the prize is
        // credited only after the popup has finished.
        if (openPopupRequired && Current != 0)
        {
            await OnOpenMapRequested(true, progressiveState);

            // The prize value is truncated to long for the balance update.
            _parameters
                .MachineEnvironment
                .EventAggregator
                .SendMessage(
                    new UpdateUserBalance((long)_calculator.GetPuzzleOpeningPrizeValue(Current, progressiveState), 0));

            // When more checkpoints follow, the bar then moves on to the empty next segment, e.g.
            // 0/50.
            if (isExactValueForOpenPuzzle && _calculator.GetNextCheckpointIndex(Current) != -1)
            {
                // сразу анимируем следующие чекпойнты 0/50, 0/200, 0/800
                _view.IncrementProgress(
                    relativeProgress,
                    _calculator.GetNextProgressiveSize(Current));
            }
        }

        return progressResult;
    }

    private bool IsFeatureAvailable(ProgressiveState progressiveState)
    {
        // A checkpoint with winType START_MINI_GAME makes the feature available; null checkpoints
        // count as unavailable.
        return progressiveState.checkpoints?.Any(x =>
                                                     x.winType == StartMiniGame) == true;
    }

    private List<IconIndex> FindIcons(SpinResult spinResult, int progressiveCount, int reelCount, int lineCount)
    {
        var progressiveIcons = new List<IconIndex>();

        // Each icon gets a distinct random cell, redrawn until unused, so progressiveCount must
        // not exceed reelCount times lineCount or the loop cannot end. A zero or negative count
        // gives an empty list.
        for (var j = 0; j < progressiveCount; j++)
        {
            int reel;
            int line;

            do
            {
                reel = _random.Next(reelCount);
                line = _random.Next(lineCount);
            } while (progressiveIcons.Any(x => x.Reel == reel && x.Line == line));

            // viewReels is indexed by line first, then by reel.
            progressiveIcons.Add(new IconIndex(reel, line, spinResult.viewReels[line][reel]));
        }

        return progressiveIcons;
    }


    public void ActivateFeature(PuzzleProgressFeatureStatus status)
    {
        // Repeating the current status, or calling while there is no view, does nothing.
        if (ProgressFeatureStatus == status || _view == null)
        {
            return;
        }
        // Evaluated against the old status before it is overwritten, so the view can tell an entry
        // into an active state from other changes.
        var isGoingToActiveState = status.IsActiveState() && ProgressFeatureStatus.IsNotActiveState();
        _view.ActivateFeature(status, ProgressFeatureStatus, isGoingToActiveState);
        ProgressFeatureStatus = status;
    }

    public void SetMinFeatureValue(Func<double> getMinFeatureActivationBet)
    {
        // The delegate is called each time a popup is shown, to get the minimum bet for the info
        // page.
        _getMinFeatureActivationBet = getMinFeatureActivationBet;
    }

    // Вызывается когда мы точно знаем, что можно тригерить картинку поп-апа
    public void EnableFeatureActivation(bool isEnable)
    {
        // Calls before Initialize are ignored because the view is not set up yet.
        if (_isInitialized)
        {
            _view.EnableFeatureActivation(isEnable, ProgressFeatureStatus);
        }
    }

    public void EnableTouch(bool isEnabled)
    {
        if (_isInitialized)
        {
            _view.SetActive(isEnabled);
        }
    }
}
