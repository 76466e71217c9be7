/*
 * Drives the chest progressive bar. It reads progressive state from server responses, shows points
 * and prize pool, and animates increases. When a spin request is made, it builds one animation per
 * qualifying wild on the returned reels and stores it by icon position. Landing events start the
 * per-icon actions, while Run starts the full-progress action and waits for it. Between spins, a
 * randomly timed idle animation plays, and bonus and free-spin events lock or show the bar and
 * stop or restart that timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.Slot.Slot125;
using TelmeRia.Slot.SlotCommon.Slot179;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using Monosyne.Events;
using Monosyne.Events.Attributes;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Utils;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Utils;
using JetBrains.Annotations;
using SoundEvents = TelmeRia.Slot.Events.SoundEvents;

namespace TelmeRia.Slot.Slot.Slot179.Progressive
{
    internal class Slot179ProgressiveComponent : ListenerSlotComponent,
        IListener<SlotEvents.OnBonus>,
        IListener<SlotEvents.BonusCanceled>,
        IListener<SlotEvents.ProgressiveBonusCompleted>,
        IListener<SoundEvents.StartFreeSpinsClose>,
        IListener<Slot179Events.LandingStarted>,
        IRunnerComponent
    {
        private const string FlyObjectName = "slot/wild_fly.object";
        private const string ProgressIconAnimationId = "progress_icon_feature";
        private const string ProgressShortAnimationId = "short_anim";
        /// <summary>
        /// Supplies the chest progressive id, the denomination and diamond icon id sets, and the
        /// idle delay range.
        /// </summary>
        private readonly Slot179Config _config;
        private ReelEngine _reelEngine;

        private Slot125FlyingObjectActivatorBase _flyingObjectActivator;
        private Slot125ActionActivatorProvider _actionActivatorProvider;
        private ActionActivator _idleActionActivator;
        private GameTimer _idleTimer;

        private ControlNode _progressBarHolder;
        private ControlNode _fullProgressIconAnimation;
        private ProgressBarNode _progressBar;
        private BitmapTextNode _progressText;
        private BitmapTextNode _prizePoolText;

        /// <summary>
        /// Bar size taken from the last parsed progressive state; UpdateProgressBar clamps
        /// displayed progress to it.
        /// </summary>
        private int _maxProgress;
        /// <summary>
        /// Values from the latest parsed state; ParseProgressiveState moves them into the _current*
        /// pair before reading new ones.
        /// </summary>
        private int _nextProgress;
        /// <summary>
        /// The displayed pair: animations step these up one point at a time, and
        /// ShowCurrentProgress writes them to the bar.
        /// </summary>
        private int _currentProgress;
        private double _currentPrizePool;
        private double _nextPrizePool;

        private AbstractIntervalAction _progressLongBlinkAction;
        private AbstractIntervalAction _progressShortBlinkAction;
        private AbstractIntervalAction _progressBonusWinAction;
        private AbstractIntervalAction _progressBonusBigWinAction;
        private AbstractIntervalAction _progressIdleAction;

        /// <summary>
        /// Used in Run to skip the immediate bar refresh while free spins are active.
        /// </summary>
        private readonly FreeSpinsActivityEngineDetector _fsDetector = new FreeSpinsActivityEngineDetector();
        /// <summary>
        /// Animations built for the current spin, keyed by the icon's reel, line and id; cleared
        /// and rebuilt in CreateAnimationActions for each new response.
        /// </summary>
        private readonly Dictionary<IconIndex, AbstractIntervalAction> _actions = new Dictionary<IconIndex, AbstractIntervalAction>();

        public Slot179ProgressiveComponent([NotNull] Slot179Config config)
        {
            _config = config;
        }

        public override void Initialize()
        {
            base.Initialize();
            var mechine = (MultiEngineMachineEnvironment)MachineEnvironment;
            // Icon animations use only the first reel engine, and the fly activator is also always
            // called with engine index 0.
            _reelEngine = mechine.MultiReelEngines.ReelEngines[0];
            _flyingObjectActivator = new Slot125FlyingObjectActivatorBase(MachineEnvironment.SlotScene, MachineEnvironment.Game,
                MachineEnvironment.ResourceFactory, mechine.MultiReelEngines.ReelEngines, FlyObjectName, "fly_holder", "fly_target");
            _actionActivatorProvider = new Slot125ActionActivatorProvider(MachineEnvironment.Game.FramePulse);
            _idleActionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse);
            // Runs in interval mode; OnIdleAnimation re-arms it with a fresh random delay each
            // time it fires.
            _idleTimer = new GameTimer(GetIdleAnimationTime(), mechine.Game.FramePulse, GameTimer.TimerMode.Interval);
            _idleTimer.Elapsed += OnIdleAnimation;


            _progressBarHolder = MachineEnvironment.SlotScene.FindById<ControlNode>("progress_bar");
            _progressBar = _progressBarHolder.FindById<ProgressBarNode>("progress");

            _progressText = _progressBarHolder.FindById<BitmapTextNode>("points_txt");
            _prizePoolText = _progressBarHolder.FindById<BitmapTextNode>("totalwin_txt");

            var progressAnim = _progressBar.FindById<ControlNode>("progress_anim");
            _progressLongBlinkAction = progressAnim.GetAnimation("anim");
            _progressShortBlinkAction = progressAnim.GetAnimation(ProgressShortAnimationId);
            _fullProgressIconAnimation = MachineEnvironment.SlotScene.FindById<ControlNode>(ProgressIconAnimationId);

            var barAnim = _progressBarHolder.FindById<ControlNode>("progress_bar_anim");
            _progressBonusWinAction = barAnim.GetAnimation("win");
            _progressBonusBigWinAction = barAnim.GetAnimation("big_win");
            _progressIdleAction = barAnim.GetAnimation("idle");

            // State must be parsed before SetupProgressBar so Max takes progressiveSize. The
            // _current* fields are still zero at this point, so the bar shows the _next* values at
            // once.
            ParseProgressiveState(MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse.ProgressiveStates);
            SetupProgressBar();
            LockProgressBar(false);
            UpdateProgressBar(_nextProgress, _nextPrizePool);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            MachineEnvironment.GameScene.ActiveChanged += OnActiveChanged;
            GameStateMachine.EndFreeSpinToIdle.Triggered += OnFreeSpinsEnded;
            GameStateMachine.MakeRequest.ParamedEntered += OnMakeRequest;
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.GameScene.ActiveChanged -= OnActiveChanged;
            // When no state machine is set, only the scene handler is removed.
            if (GameStateMachine != null)
            {
                GameStateMachine.EndFreeSpinToIdle.Triggered -= OnFreeSpinsEnded;
                GameStateMachine.MakeRequest.ParamedEntered -= OnMakeRequest;
            }
            base.Unsubscribe();
        }

        public void Handle(SlotEvents.OnBonus message)
        {
            LockProgressBar(true);
            StopIdleTimer();
        }

        public void Handle(SlotEvents.BonusCanceled message)
        {
            LockProgressBar(false);
            StartIdleTimer();
        }

        public void Handle(SlotEvents.ProgressiveBonusCompleted message)
        {
            LockProgressBar(false);
            StartIdleTimer();
            // After a progressive bonus, the new start-game state is parsed and shown directly, so
            // the bar jumps to the post-bonus values without animating.
            ParseProgressiveState(message.StartGame.lastSpinResult.progressiveStates);
            UpdateProgressBar(_nextProgress, _nextPrizePool);
        }

        public void Handle(SoundEvents.StartFreeSpinsClose message)
        {
            LockProgressBar(true);
            StopIdleTimer();
        }

        public void Handle(Slot179Events.LandingStarted message)
        {
            // Only denomination icons trigger an action here. The action is looked up by the
            // IconIndex built from the landing's reel, line and icon id; a landing with no stored
            // action does nothing.
            if (!_config.Progressive.DenominationIcons.Contains(message.Icon.DrawableIndex))
            {
                return;
            }
            if (_actions.TryGetValue(message.Icon, out var action))
            {
                _actionActivatorProvider.StartAction(action);
                // Stops the idle timer so the idle animation does not start during the progress
                // animation.
                StopIdleTimer();
            }
        }

        private void OnMakeRequest(SpinResponse current, SpinResponse previous)
        {
            // Actions are rebuilt from the response passed on entering the request state.
            CreateAnimationActions(current);
        }

        private void OnFreeSpinsEnded(Event e)
        {
            LockProgressBar(false);
            StartIdleTimer();
        }

        private void OnActiveChanged(GameComponent pulser)
        {
            // Pauses all three activators while the game scene is inactive and resumes them when
            // it becomes active again.
            _flyingObjectActivator?.Pause(!pulser.Active);
            _actionActivatorProvider?.Pause(!pulser.Active);
            if (_idleActionActivator != null)
            {
                _idleActionActivator.Pause = !pulser.Active;
            }
        }

        private int GetIdleAnimationTime()
        {
            // Random delay between the configured minimum and maximum idle times.
            return RandomUtils.Next(_config.Progressive.ProgressIdleAnimationMinTime, _config.Progressive.ProgressIdleAnimationMaxTime);
        }

        private void OnIdleAnimation()
        {
            _idleActionActivator.Action = _progressIdleAction;
            _idleActionActivator.Start();
            _idleTimer.ResetTo(GetIdleAnimationTime());
        }

        private void LockProgressBar(bool locked)
        {
            // The bar holder receives a "lock" state event during bonuses and free-spin close, and
            // "show" otherwise.
            _progressBarHolder.PostStateMachineEvent(locked ? "lock" : "show");
        }

        private void StartIdleTimer()
        {
            _idleTimer.ResetTo(GetIdleAnimationTime());
            _idleTimer.Start();
        }

        private void StopIdleTimer()
        {
            _idleTimer.Stop();
        }

        private ProgressiveState GetProgressState(IList states)
        {
            if (states is List<ProgressiveState> progressStates)
            {
                // Picks the state whose id matches the chest progressive id. Returns null if the
                // list is not a List<ProgressiveState> or holds no match.
                return progressStates.FirstOrDefault(x => x.id == _config.Progressive.ChestProgressiveId);
            }
            return null;
        }

        private void ParseProgressiveState(IList states)
        {
            var progressState = GetProgressState(states);
            _maxProgress = progressState.progressiveSize;
            // Shifts the pair forward. For example, if next was 4, current becomes 4 and next
            // takes the response's value, such as 6; animations then step current from 4 to 6.
            _currentProgress = _nextProgress;
            _currentPrizePool = _nextPrizePool;
            _nextProgress = progressState.currentProgress;
            _nextPrizePool = progressState.coinsPrizePool;
        }

        private void CreateAnimationActions(SpinResponse current)
        {
            if (current == null)
            {
                return;
            }

            ParseProgressiveState(current.ProgressiveStates);
            _actions.Clear();
            var denominationWilds = this.GetWildIcons(current, _config.Progressive.DenominationIcons);
            var fullProgressWilds = this.GetWildIcons(current, _config.Progressive.FullProgressDiamondIcons);
            var progressOld = _currentProgress;
            var prizeOld = _currentPrizePool;
            var progressNew = _nextProgress;
            var prizeNew = _nextPrizePool;

            // Progress going down means the bar filled and wrapped, and a diamond wild fills it
            // outright. Either way the target becomes _maxProgress, and extra denomination wilds
            // are dropped from the end. For example, with max 10, old 8, new 1 and 4 wilds, remove
            // = 4 - (10 - 8) = 2, so only the first two wilds keep actions.
            if (progressNew < progressOld || fullProgressWilds.Count > 0)
            {
                progressNew = _maxProgress;
                var remove = denominationWilds.Count - (progressNew - progressOld);
                if (remove > 0)
                {
                    denominationWilds.RemoveRange(denominationWilds.Count - remove, remove);
                }
            }

            // A diamond wild takes priority, and denomination wilds then get no actions at all.
            if (fullProgressWilds.Count > 0)
            {
                CreateFullProgressAnimationActions(fullProgressWilds, progressOld, progressNew, prizeOld, prizeNew);
            }
            else if (denominationWilds.Count > 0)
            {
                CreateProgressAnimationActions(denominationWilds, prizeOld, prizeNew);
            }
        }

        private void SetupProgressBar()
        {
            _progressBar.Numeric.Min = 0;
            _progressBar.Numeric.Max = _maxProgress;
        }

        private void ShowCurrentProgress()
        {
            UpdateProgressBar(_currentProgress, _currentPrizePool);
        }

        private void UpdateProgressBar(int progress, double prizePool)
        {
            if (progress > _maxProgress)
            {
                progress = _maxProgress;
            }
            _progressBar.Numeric.Value = progress;
            // For example, progress 7 with max 10 shows "7/10".
            _progressText.TextRenderer.Text = progress.ToString() + "/" + _maxProgress.ToString();
            _prizePoolText.TextRenderer.Text = prizePool.ToCommaSeparatedString();
        }

        /// <summary>
        /// This version reads the _current* fields when it runs, so it shows whatever earlier steps
        /// have counted up to; the overload below fixes its values when built.
        /// </summary>
        private AbstractIntervalAction GetUpdateProgressBarAction()
        {
            return new FuncIntervalAction(ShowCurrentProgress);
        }

        private AbstractIntervalAction GetUpdateProgressBarAction(int progress, double prizePool)
        {
            return new FuncIntervalAction(() => {UpdateProgressBar(progress, prizePool);});
        }

        private AbstractIntervalAction GetStartFlyAction(IconIndex icon)
        {
            // The WaitAction holds the sequence until the fly-ended callback sets Skip, so later
            // steps wait for the flight to finish.
            var waitAction = new WaitAction();
            return new SequenceInterval(
                new FuncIntervalAction(() =>
                {
                    _flyingObjectActivator.StartFlying(0, icon.Reel, icon.Line, null, () => waitAction.Skip = true);
                }),
                waitAction);
        }

        private void CreateProgressAnimationActions(List<IconIndex> icons, double prizeFrom, double prizeTo)
        {
            var count = icons.Count;
            // The prize gain is split evenly: 100 to 160 over 3 icons gives 20 per icon. Each icon
            // adds exactly one point, however far _nextProgress moved.
            var prizeDelta = (prizeTo - prizeFrom) / count;
            for (var i = 0; i < count; i++)
            {
                var icon = icons[i];
                // Each icon's series flies the object, adds one point and its prize share, then
                // plays the long blink while the bar refreshes.
                var action =  new SeriesAction(
                    GetStartFlyAction(icon),
                    new FuncIntervalAction(() =>
                    {
                        _currentProgress++;
                        _currentPrizePool += prizeDelta;
                    }),
                    new ParallelInterval(
                        _progressLongBlinkAction,
                        GetUpdateProgressBarAction()
                ));

                _actions.Add(icon, action);
            }
        }

        private void CreateFullProgressAnimationActions(List<IconIndex> icons, int progressFrom, int progressTo, double prizeFrom, double prizeTo)
        {
            // Only the first diamond icon gets an action; any other diamond icons are ignored.
            var icon = icons[0];
            var progressDelta = progressTo - progressFrom;
            // Prize per point: with old 7, max 10 and prize 40 to 100, progressDelta is 3 and each
            // step adds 20.
            var prizeDelta = (prizeTo - prizeFrom) / progressDelta;

            var animations = new List<AbstractIntervalAction>();
            var parallelAction = new ParallelInterval(
                GetStartIconAnimation(icon, "anim"),
                _fullProgressIconAnimation.GetAnimation("line" + icon.Line),
                _progressBonusBigWinAction);
            animations.Add(parallelAction);

            for (var i = 0; i < progressDelta; i++)
            {
                animations.Add(new FuncIntervalAction(() =>
                {
                    _currentProgress++;
                    _currentPrizePool += prizeDelta;
                }));
                animations.Add(GetUpdateProgressBarAction());
                animations.Add(new ParallelInterval(_progressShortBlinkAction));
            }

            // The final step writes the exact targets, so the bar ends at progressTo and prizeTo
            // whatever the step sums gave. When progressDelta is 0, the loop is skipped and only
            // this step changes the bar.
            animations.Add(GetUpdateProgressBarAction(progressTo, prizeTo));
            animations.Add(_progressBonusWinAction);

            _actions.Add(icon, new SeriesAction(animations));
        }

        private AbstractIntervalAction GetStartIconAnimation(IconIndex icon, string animation)
        {
            return new FuncIntervalAction(() =>
            {
                var entity = _reelEngine.GetForceStopedEntity(icon.Reel, icon.Line);
                _reelEngine.StartAnimation(entity, animation);
            });
        }
        
        private List<IconIndex> GetWildIcons(SpinResponse response, int[] icons)
        {
            var result = new List<IconIndex>();
            var reels = response.ViewReels;
            // Scans reel by reel, top line first, so the list is reel-major, and trimming in
            // CreateAnimationActions drops icons on the last reels first.
            for (var reelIndex = 0; reelIndex < reels.Count; reelIndex++)
            {
                for (var lineIndex = 0; lineIndex < reels[reelIndex].Count; lineIndex++)
                {
                    var icon = reels[reelIndex][lineIndex];
                    if (icons.Contains(icon))
                    {
                        result.Add(new IconIndex(reelIndex, lineIndex, icon, true));
                    }
                }
            }
            return result;
        }

        public void Run(Awaiter<bool> awaiter)
        {
            // Looks for an action keyed by a diamond icon; when there is none, the default pair
            // has a null Value.
            var bigWinAction = _actions.FirstOrDefault(x => _config.Progressive.FullProgressDiamondIcons.Contains(x.Key.DrawableIndex));
            if (bigWinAction.Value != null)
            {
                // The reference is added before starting, and Release is the completion callback,
                // so the awaiter stays held until the big-win action ends.
                awaiter.AddRef();
                StopIdleTimer();
                _actionActivatorProvider.StartAction(bigWinAction.Value, awaiter.Release);
            }

            var currentResponse = GameStateMachine.Stop.CurrentResponse;
            var previousResponse = GameStateMachine.Stop.PreviousResponse;
            // Outside bonus and free spins, the state is parsed again and shown at once, then idle
            // restarts. _next* already hold this response's values from CreateAnimationActions, so
            // both pairs end equal and the bar shows the response's totals.
            if (!currentResponse.IsBonus)
            {
                if (!_fsDetector.IsActive(null, currentResponse, previousResponse))
                {
                    ParseProgressiveState(currentResponse.ProgressiveStates);
                    ShowCurrentProgress();
                    StartIdleTimer();
                }
            }
            else if (bigWinAction.Value == null)
            {
                // A bonus spin with no diamond plays the bonus win animation and releases the
                // awaiter on the next AllAnimationsCompleted, firing only once.
                awaiter.AddRef();
                _actionActivatorProvider.StartAction(_progressBonusWinAction);
                EventUtils.SubscribeFireOnceEvent(a => _actionActivatorProvider.AllAnimationsCompleted += a,
                    a => _actionActivatorProvider.AllAnimationsCompleted -= a, awaiter.Release);
            }
        }

        public override void Deinitialize()
        {
            // The null checks cover a component whose Initialize never ran, leaving these fields
            // unset.
            _idleTimer?.Stop();
            _flyingObjectActivator?.Stop();
            _actionActivatorProvider?.Stop();
            base.Deinitialize();
        }
    }
}
