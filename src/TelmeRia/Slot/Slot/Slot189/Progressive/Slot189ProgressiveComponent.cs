/*
 * Drives the progress bar of the respin progressive feature: it keeps a displayed value, a server
 * target and a maximum, and syncs them from the progressive state whose id matches the respins
 * config. Initialize treats every engine after the first as a respin engine, creates one
 * flying-object activator per respin engine, and sets the bar from the start-game response.
 * Accelerate, ProgressiveBonusCompleted and OnEndRespins each reread the server state and snap the
 * bar to it, while OnIconFlyEnded raises the displayed value pearl by pearl in between. Run plays
 * the win animation and stops idle animations when the stopped spin awards a bonus;
 * ProgressiveBonusCompleted restarts them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.Slot.Slot.Slot125;
using TelmeRia.Slot.Slot.Slot199.Components;
using TelmeRia.Slot.SlotCommon.Slot189;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot189.Progressive
{
    internal partial class Slot189ProgressiveComponent : ListenerSlotComponent, IListener<Accelerate>, IListener<ProgressiveBonusCompleted>, IRunnerComponent
    {
        /// <summary>
        /// Resource that each flying-object activator loads as the object it flies from a reel to
        /// the shared "fly_target" node.
        /// </summary>
        private const string FlyObjectName = "slot/fly.object";

        /// <summary>
        /// Supplies the idle animation time range, the progressive id that selects the matching
        /// state, and the respins settings used to value black pearls.
        /// </summary>
        private readonly Slot189Config _slotConfig;
        /// <summary>
        /// Plays the idle animation on the game frame pulse; OnActiveChanged pauses it while the
        /// scene is inactive.
        /// </summary>
        private ActionActivator _idleActionActivator;
        /// <summary>
        /// Interval timer whose Elapsed event triggers the idle animation; it is reset with a new
        /// random delay rather than reused with a fixed one.
        /// </summary>
        private GameTimer _idleTimer;
        private ReelEngine _respinReelEngine;
        private AbstractNode _progressBarHolder;
        private ProgressBarNode _progressBar;
        private AbstractNode _progressUpdateAnim;
        private AbstractNode _progressWinAnim;
        /// <summary>
        /// Taken from progressiveSize; the bar's Max and the cap applied to every shown value.
        /// </summary>
        private int _maxProgress;
        /// <summary>
        /// Value the bar shows; it grows locally as pearls land and is replaced whenever the server
        /// state is parsed.
        /// </summary>
        private int _currentProgress;
        /// <summary>
        /// Latest progress reported by the server.
        /// </summary>
        private int _nextProgress;
        /// <summary>
        /// Cleared when respins end so no icon carries into the next round.
        /// </summary>
        private readonly List<IconIndex> _progressedIcons = new List<IconIndex>();
        private readonly OverlayIconsAnimationComparer _overlayIconsAnimationComparer = new OverlayIconsAnimationComparer();

        /// <summary>
        /// One entry per respin engine, in engine order; all are stopped on Deinitialize and paused
        /// together when the scene goes inactive.
        /// </summary>
        private readonly List<Slot125FlyingObjectActivatorBase> _flyingObjectActivators = new List<Slot125FlyingObjectActivatorBase>();
        private readonly Random _random = new Random();

        public Slot189ProgressiveComponent(Slot189Config config)
        {
            _slotConfig = config;
        }

        public override void Initialize()
        {
            base.Initialize();
            var multiEnviroment = (MultiEngineMachineEnvironment) MachineEnvironment;
            // Engine 0 is the base game; every other engine is a respin engine, and only the first
            // of these reports reel stops.
            var multiEngineComponents = multiEnviroment.MultiReelEngines.ReelEngines.Where((engine, index) => index != 0).ToList();
            // First throws if the machine has only the base engine, so at least two reel engines
            // are required.
            _respinReelEngine = multiEngineComponents.First();
            _respinReelEngine.ReelStoped += OnRespinReelStopped;

            _idleActionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse);
            // The idle delay is random within the configured range and is drawn again after each
            // idle animation.
            _idleTimer = new GameTimer(GetIdleAnimationTime(), multiEnviroment.Game.FramePulse, GameTimer.TimerMode.Interval);
            _idleTimer.Elapsed += OnIdleAnimation;

            _progressBarHolder = MachineEnvironment.SlotScene.FindById<AbstractNode>("progress_bar");
            _progressBar = _progressBarHolder.FindById<ProgressBarNode>("progress");
            _progressUpdateAnim = _progressBarHolder.FindById<AbstractNode>("progress_anim");
            _progressWinAnim = _progressBarHolder.FindById<AbstractNode>("progress_bar_anim");

            // Fly holders are named from 1, so respin engine i uses "fly_holder_{i+1}".
            for (var i = 0; i < multiEngineComponents.Count; i++)
            {
                var holderName = $"fly_holder_{i + 1}";
                var engine = multiEngineComponents[i];
                // Each activator gets a collection with only its own engine, so it reacts to that
                // engine alone.
                var engines = new ReadOnlyCollection<ReelEngine>(new List<ReelEngine>() { engine });
                var flyingObjectActivatorBase = new Slot125FlyingObjectActivatorBase(MachineEnvironment.SlotScene,
                                                                                     MachineEnvironment.Game,
                                                                                     MachineEnvironment.ResourceFactory,
                                                                                     engines,
                                                                                     FlyObjectName,
                                                                                     holderName,
                                                                                     "fly_target");

                _flyingObjectActivators.Add(flyingObjectActivatorBase);
            }

            var initResponse = MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse;
            // Passing true makes the current and next values equal, so the restored bar shows the
            // server value with no gap to animate.
            ParseProgressiveState(initResponse.ProgressiveStates, true);
            // Must follow ParseProgressiveState, because it reads the _maxProgress that call sets.
            SetupProgressBar();
            UpdateProgressBar(_nextProgress);
            // Without active respins the bar starts locked and idle animations stay off.
            if (initResponse.ReSpinCount == 0)
            {
                LockProgressBar(true);
                StopIdleTimer();
            }
        }

        public override void Subscribe()
        {
            base.Subscribe();

            MachineEnvironment.GameScene.ActiveChanged += OnActiveChanged;
            GameStateMachine.InitGame.Exited += InitGameOnExited;
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.GameScene.ActiveChanged -= OnActiveChanged;
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.Exited -= InitGameOnExited;
            }

            if (_respinReelEngine != null)
            {
                _respinReelEngine.ReelStoped -= OnRespinReelStopped;
            }

            base.Unsubscribe();
        }

        public override void Deinitialize()
        {
            _flyingObjectActivators.ForEach(x => { x.Stop(); });
            base.Deinitialize();
        }

        /// <summary>
        /// pulser.Active is the new scene state; both the flyers and the idle activator are paused
        /// when it is false and resumed when it is true.
        /// </summary>
        private void OnActiveChanged(GameComponent pulser)
        {
            // Flying objects and the idle animation pause while the game scene is inactive.
            _flyingObjectActivators.ForEach(x => { x.Pause(!pulser.Active); });

            if (_idleActionActivator != null)
            {
                _idleActionActivator.Pause = !pulser.Active;
            }
        }

        private int GetIdleAnimationTime()
        {
            // Random.Next excludes the upper bound, so the max time itself is never drawn, and the
            // min time must not be greater than the max.
            return _random.Next(_slotConfig.Progressive.ProgressIdleAnimationMinTime, _slotConfig.Progressive.ProgressIdleAnimationMaxTime);
        }

        private void OnIdleAnimation()
        {
            // The idle clip comes from the win-animation node, not from the update node.
            _idleActionActivator.Action = _progressWinAnim.GetAnimation("idle");
            _idleActionActivator.Start();
            _idleTimer.ResetTo(GetIdleAnimationTime());
        }

        /// <summary>
        /// Posts "lock" or "show" to the holder's state machine; nothing here tracks which state it
        /// is in.
        /// </summary>
        public void LockProgressBar(bool locked)
        {
            _progressBarHolder.PostStateMachineEvent(locked ? "lock" : "show");
        }

        /// <summary>
        /// Draws a fresh delay before starting, so a restarted timer does not reuse the previous
        /// interval.
        /// </summary>
        public void StartIdleTimer()
        {
            _idleTimer.ResetTo(GetIdleAnimationTime());
            _idleTimer.Start();
        }

        public void StopIdleTimer()
        {
            _idleTimer.Stop();
        }

        /// <summary>
        /// Snaps the bar to the current response's server value, cancelling any local pearl
        /// increments not yet confirmed.
        /// </summary>
        public void Handle(Accelerate message)
        {
            ParseProgressiveState(CurrentResponse.ProgressiveStates, true);
            UpdateProgressBar(_nextProgress);
        }

        public void Handle(ProgressiveBonusCompleted message)
        {
            // The completed bonus carries the new start-game result, whose last spin holds the
            // progress after the bonus, usually lower than before it.
            ParseProgressiveState(message.StartGame.lastSpinResult.progressiveStates, true);
            UpdateProgressBar(_nextProgress);
            // Idle animations resume here because Run stopped them when the bonus was awarded.
            StartIdleTimer();
        }

        private void OnRespinReelStopped(int reelIndex)
        {
            // Passes the stopped reel's index and -1 as the zone argument.
            CollectProgressiveIcons(reelIndex, -1);
        }

        private void InitGameOnExited()
        {
            // A restored game with no respins left has nothing to collect.
            if (GameStateMachine.InitGame.CurrentResponse.ReSpinCount == 0)
            {
                return;
            }

            // Unlike the per-reel handler, this passes -1 for both the reel and the zone.
            CollectProgressiveIcons(-1, -1);
        }

        public void OnEndRespins()
        {
            // Takes the server's value at the end of respins, replacing the locally summed pearl
            // progress.
            ParseProgressiveState(CurrentResponse.ProgressiveStates, true);
            UpdateProgressBar(_nextProgress);
            _progressedIcons.Clear();
        }

        /// <summary>
        /// Example: with next at 40 and the server reporting 55, isSetCurrent false leaves current
        /// 40 and next 55; true sets both to 55. All shown callers pass true.
        /// </summary>
        private void ParseProgressiveState(IList states, bool isSetCurrent = false)
        {
            var progressState = GetProgressState(states);
            _maxProgress = progressState.progressiveSize;
            // The old target becomes the current value, so the bar can animate from it;
            // isSetCurrent makes it jump straight to the new value.
            _currentProgress = _nextProgress;
            _nextProgress = progressState.currentProgress;
            if (isSetCurrent)
            {
                _currentProgress = _nextProgress;
            }
        }

        private ProgressiveState GetProgressState(IList states)
        {
            // Any other collection type gives null, and the caller then dereferences that null.
            var list = states as List<ProgressiveState>;
            if (!(states is List<ProgressiveState>))
            {
                return null;
            }

            // FirstOrDefault gives null when no state has the configured progressive id, and
            // callers then dereference that null as well.
            return list.FirstOrDefault(x => x.id == _slotConfig.Respins.ProgressiveId);
        }

        private void SetupProgressBar()
        {
            _progressBar.Numeric.Min = 0f;
            _progressBar.Numeric.Max = _maxProgress;
        }

        /// <summary>
        /// Only the upper bound is clamped: with max 100, 120 shows as 100, while a negative value
        /// passes through unchanged.
        /// </summary>
        private void UpdateProgressBar(int progress)
        {
            if (progress > _maxProgress)
            {
                progress = _maxProgress;
            }

            _progressBar.Numeric.Value = progress;
        }

        private void OnIconFlyEnded(IconIndex icon)
        {
            var payTable = MachineEnvironment.ResponseWrapper.GameResponse.payTable;
            // The pearl's worth is looked up from the paytable by the icon's drawable index.
            var value = Slot189Helper.GetBlackPearlProgressValue(_slotConfig.Respins, payTable, icon.DrawableIndex);
            // Progress is added per landed pearl and capped at the maximum; with a max of 100, a
            // current of 95 and a pearl worth 10, the bar shows 100.
            _currentProgress += value;

            if (_currentProgress > _maxProgress)
            {
                _currentProgress = _maxProgress;
            }

            // The animation is reset to its default state first so that it restarts on every
            // pearl.
            _progressUpdateAnim.PostStateMachineEvent("default_");
            _progressUpdateAnim.PostStateMachineEvent("anim");
            UpdateProgressBar(_currentProgress);
        }

        /// <summary>
        /// Passes -1 as the reel argument and the given zone id.
        /// </summary>
        public void ChangeZone(int zoneId)
        {
            CollectProgressiveIcons(-1, zoneId);
        }

        /// <summary>
        /// Called as a runner component; it returns at once when the stopped response has no bonus.
        /// </summary>
        public void Run(Awaiter<bool> awaiter)
        {
            // The win animation only plays when the stopped spin awards a bonus; the awaiter is
            // never completed here.
            if (!GameStateMachine.Stop.CurrentResponse.IsBonus)
            {
                return;
            }

            StopIdleTimer();
            // "hide" is posted before "win" on the same node, so the win state is entered from
            // hide and not from whatever state the idle animation left.
            _progressWinAnim.PostStateMachineEvent("hide");
            _progressWinAnim.PostStateMachineEvent("win");
        }
    }
}
