/*
 * Runs the Slot137 respin feature on top of the multi-engine free-spin animation base: building
 * free-spin win-line, scatter and reel-stop actions, and switching between the respin and regular
 * slot modes. Initialize must run first, because it creates the action launcher, the slot
 * switcher, the anticipation sound and the free-spins transition node that the other methods use.
 * Run is called once per spin result and compares the current response's ReSpinCount with the
 * previous one to pick start, retrigger or end. Start and end each play an awaited sequence
 * through the shared ActionLauncher. The recovery and request hooks return actions that the state
 * machine plays itself.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Events.RespinEvents;
using TelmeRia.Slot.Interfaces;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.RespinsSlot;
using TelmeRia.Slot.Slot.Slot137.Animations.Actions;
using TelmeRia.Slot.Slot.Slot137.Respins;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using Index = Monosyne.Entities.Index;
using Monosyne.Ext;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ControlNode = Monosyne.Scene.V3.ControlNode;

namespace TelmeRia.Slot.Slot.Slot137.Animations
{
    /// <summary>
    /// Closes the generic component over the standard respins state machine and supplies default
    /// engine indexes, so callers can omit them.
    /// </summary>
    internal class Slot137FreeSpinsAnimationComponent : Slot137FreeSpinsAnimationComponent<IRespinsStateMachine<Core.ReelNetAPI.SpinResponse>>
    {
        public Slot137FreeSpinsAnimationComponent(ISlot137AnimReelEngine animReelEngine,
            IList<ILandingAnimator> landingAnimators,
            ISlot137Config slotConfig,
            IRespinHelper respinHelper,
            ISlot137RespinCounterPanel counterPanel,
            ISlot137RespinSoundsProvider respinSoundsProvider,
            int animEngineIndex = 4,
            int regularEngineIndex = 0) : base(animReelEngine,
                landingAnimators,
                slotConfig,
                respinHelper,
                counterPanel,
                respinSoundsProvider,
                animEngineIndex,
                regularEngineIndex)
        {
        }
    }

    internal class Slot137FreeSpinsAnimationComponent<TStateMachine> : MultiEngineRespinFreeSpinAnimationComponent<TStateMachine>, IRunnerComponent
        where TStateMachine : class, IRespinsStateMachine<SpinResponse>
    {
        /// <summary>
        /// Icon index whose first child's "win" animation is used as the final animation when
        /// respins end.
        /// </summary>
        private const int RespinDollarIcon = 43;

        private readonly ISlot137AnimReelEngine _animReelEngine;
        protected readonly IList<ILandingAnimator> LandingAnimators;
        protected readonly ISlot137Config SlotConfig;
        protected readonly IRespinHelper RespinHelper;
        protected readonly ISlot137RespinCounterPanel CounterPanel;
        protected readonly ISlot137RespinSoundsProvider RespinSoundsProvider;
        protected readonly int AnimEngineIndex;
        protected readonly int RegularEngineIndex;

        /// <summary>
        /// Set in Initialize and null until then, like the other fields in this group.
        /// </summary>
        protected IActionSlotSwitcher SlotSwitcher;
        protected ActionLauncher ActionLauncher;
        protected ISoundPlayerWrapper AnticipationSound;
        protected Monosyne.Scene.V3.ControlNode FreeSpinsStartAnimation;
        protected Index DrawIndex;

        /// <summary>
        /// Added to ReSpinCount before it reaches the counter panel, so a response with ReSpinCount
        /// 3 shows 2.
        /// </summary>
        protected virtual int ReSpinCountCorrection => -1;

        protected virtual bool IsRespinsStart => PreviousResponse.ReSpinCount == 0 && CurrentResponse.ReSpinCount > 0;
        /// <summary>
        /// True whenever the count did not drop, which also covers a start (0 to 3), so Run must
        /// test IsRespinsStart before this.
        /// </summary>
        protected virtual bool IsRespinsRetrigger => CurrentResponse.ReSpinCount > 0 && !(CurrentResponse.ReSpinCount < PreviousResponse.ReSpinCount);
        protected virtual bool IsRespinsEnd => PreviousResponse.ReSpinCount > 0 && CurrentResponse.ReSpinCount == 0;

        protected virtual int SlotModeAfterRespins => SlotConfig.RegularSlotMode;

        public Slot137FreeSpinsAnimationComponent(ISlot137AnimReelEngine animReelEngine,
            IList<ILandingAnimator> landingAnimators,
            ISlot137Config slotConfig,
            IRespinHelper respinHelper,
            ISlot137RespinCounterPanel counterPanel,
            ISlot137RespinSoundsProvider respinSoundsProvider,
            int animEngineIndex,
            int regularEngineIndex)
        {
            _animReelEngine = animReelEngine;
            LandingAnimators = landingAnimators;
            SlotConfig = slotConfig;
            RespinHelper = respinHelper;
            CounterPanel = counterPanel;
            RespinSoundsProvider = respinSoundsProvider;
            AnimEngineIndex = animEngineIndex;
            RegularEngineIndex = regularEngineIndex;
        }

        /// <summary>
        /// The base must initialize first, because the switcher built here reads _reelEngines and
        /// the lazy animation is attached to RespinsStateMachine.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            ActionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse);
            DrawIndex = MachineEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            AnticipationSound = MachineEnvironment.SoundsScene.FindById<Monosyne.Scene.V3.AbstractNode>("anticipationStart").ToSoundWrapper();
            FreeSpinsStartAnimation = MachineEnvironment.SlotScene.FindById<ControlNode>("fs_moonfall_transition");

            SlotSwitcher = CreateSlotSwitcher();
            // The ScatterToFreeSpin transition asks for this animation only when it needs it, so
            // it is built from the responses of that moment.
            RespinsStateMachine.ScatterToFreeSpin.SetLazyAnimation(GetFreeSpinsDelayAnimation);
        }

        /// <summary>
        /// Virtual so a derived component can supply its own switcher, which must come back already
        /// initialized.
        /// </summary>
        protected virtual IActionSlotSwitcher CreateSlotSwitcher()
        {
            var slotSwitcher = new Slot137SlotSwitcher(_reelEngines, CounterPanel, MachineEnvironment.SlotScene, AnimEngineIndex, RegularEngineIndex, SlotConfig);
            slotSwitcher.Initialize();
            return slotSwitcher;
        }

        public override void Subscribe()
        {
            base.Subscribe();

            MachineEnvironment.GameScene.ActiveChanged += OnActiveChanged;
        }

        /// <summary>
        /// Detaches in the reverse order of Subscribe, removing its own handler before the base
        /// unsubscribes.
        /// </summary>
        public override void Unsubscribe()
        {
            MachineEnvironment.GameScene.ActiveChanged -= OnActiveChanged;

            base.Unsubscribe();
        }

        /// <summary>
        /// Pauses the launcher while the game scene is inactive, so awaited respin sequences stop
        /// advancing and resume when it becomes active again; the null check covers a change that
        /// arrives before Initialize.
        /// </summary>
        private void OnActiveChanged(GameComponent pulser)
        {
            if (ActionLauncher != null)
                ActionLauncher.Pause = !pulser.Active;
        }

        /// <summary>
        /// When the transition node is missing, a zero-length action lets the scatter-to-free-spin
        /// transition continue at once; otherwise the node's "default" state-machine event is
        /// posted before its "show" animation plays.
        /// </summary>
        protected virtual AbstractIntervalAction GetFreeSpinsDelayAnimation(SpinResponse current, SpinResponse previous)
        {
            if (FreeSpinsStartAnimation == null)
                return new EmptyIntervalAction(0);
            return new SequenceInterval(
                new FuncIntervalAction(() => FreeSpinsStartAnimation.PostStateMachineEvent("default")),
                FreeSpinsStartAnimation.GetAnimation("show"));
        }

        /// <summary>
        /// The win-line action is paired in a SeriesAction with DisableAnimEngine, so turning off
        /// the animation engine is part of the same action.
        /// </summary>
        protected override AbstractIntervalAction BuildFreeSpinLineAction(SpinResponse response, ISpinConfig spinConfig)
        {
            return new SeriesAction(
                new Slot137FreeSpinLineAction(
                    MachineEnvironment.ReelEngine,
                    response.WinLines,
                    MachineEnvironment.LineModel,
                    MachineEnvironment.LineRenderObject,
                    spinConfig,
                    MachineEnvironment.FreeSpinSoundModel.GetWinSound()),
                _animReelEngine.DisableAnimEngine);
        }

        /// <summary>
        /// Scatter wins use the regular spin config and sound model rather than the free-spin ones,
        /// and the scatter icon indexes come from the slot parameters; DisableAnimEngine is again
        /// attached through a SeriesAction.
        /// </summary>
        protected override AbstractIntervalAction CreateScatterAnimation(SpinResponse response)
        {
            return new SeriesAction(
                new Slot137ScatterLineAction(MachineEnvironment.ReelEngine,
                    response.ViewReels,
                    response.WinLines,
                    MachineEnvironment.LineModel,
                    MachineEnvironment.LineRenderObject,
                    GetRegularSpinConfig(),
                    "repeated",
                    GetRegularSoundModel().GetWinSound(),
                    GetRegularSoundModel().GetStartSpinSound(),
                    MachineEnvironment.SlotParams.ScatterIcons.Select(icon => icon.IconIndex).ToList()),
                _animReelEngine.DisableAnimEngine
            );
        }

        /// <summary>
        /// Landing animators are fed the Stop state first, so they are ready before any per-engine
        /// stop action is built.
        /// </summary>
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, LandingAnimators);

            // Builds the stop action for engine i from that engine's sub view reels, free-spin and
            // anticipation configs and anticipator. The shared landing animators and anticipation
            // sound are passed to every engine.
            var createSlotAction = new Func<int, AbstractIntervalAction>(i =>
                new Slot137SlotStopAction
                (
                    i,
                    _reelEngines[i],
                    _responseHolder.SubViewReels[i],
                    _gameConfigs[i].FreeSpinConfig,
                    _gameConfigs[i].AnticipationConfig,
                    soundModel,
                    MachineEnvironment.AnticipatorActivator[i],
                    LandingAnimators,
                    true,
                    AnticipationSound)
                );
            // Hands the per-engine factory to the utility, which runs the stop actions of all
            // engines in parallel with anticipation.
            return MultiEngineUtils.CreateActicipationAllEnginesParallelAction(_reelEngines, _gameConfigs, createSlotAction);
        }

        /// <summary>
        /// Restores the respin screen after a reload. The popup-opened and Start messages go out
        /// when this method is called, not when the returned action plays; the slot switch, the
        /// counter update and the panel recovery then run in parallel.
        /// </summary>
        protected override AbstractIntervalAction RespinsRecoveryAnimation(SpinResponse current)
        {
            MachineEnvironment.EventAggregator.SendMessage<TelmeRia.Shared.Slot.Events.SlotEvents.PopupIsOpened>();
            MachineEnvironment.EventAggregator.SendMessage<Start>();

            return new ParallelInterval(
                SlotSwitcher.GetSwitchAction(GetRespinSlotMode()),
                new FuncIntervalAction(() => CounterPanel.ManualUpdate(current.ReSpinCount + ReSpinCountCorrection)),
                GetPanelRecoveryAction());
        }

        protected virtual AbstractIntervalAction GetPanelRecoveryAction()
        {
            return CounterPanel.GetRecoveryAction();
        }

        protected override AbstractIntervalAction RespinsToMakeRequestAnimation(SpinResponse current)
        {
            // The counter is updated immediately, with the same minus-one correction, before the
            // spin-start action is returned.
            CounterPanel.ManualUpdate(current.ReSpinCount + ReSpinCountCorrection, true);
            return CreateStartSpinAnimation(MachineEnvironment.GameConfig.FreeSpinConfig);
        }

        protected override AbstractIntervalAction StopToBeginRespinsAnimation(SpinResponse current)
        {
            return CreateStartSpinAnimation(MachineEnvironment.GameConfig.FreeSpinConfig);
        }

        /// <summary>
        /// Nothing plays on the Stop-to-end transition, because the closing sequence runs in
        /// StopRespinsAsync from Run.
        /// </summary>
        protected override AbstractIntervalAction StopToEndRespinsAnimation(SpinResponse current)
        {
            return new EmptyIntervalAction(0);
        }

        /// <summary>
        /// View reels are written into the respin engines and their render objects made visible
        /// before the switch, so the switch shows the landed icons. Each step is awaited in turn:
        /// switch, counter show with the full count, then a pause of RespinCounterUpdateDelay.
        /// </summary>
        protected virtual async Task StartRespinsAsync(int count)
        {
            SetRespinViewReels();

            MachineEnvironment.EventAggregator.SendMessage<Start>();

            RespinSoundsProvider.PlayRespinStartSound();

            SetRespinHolderVisible();

            var respinSlotMode = GetRespinSlotMode();
            await ActionLauncher.StartActionAsync(SlotSwitcher.GetSwitchAction(respinSlotMode));
            await ActionLauncher.StartActionAsync(CounterPanel.GetShowAction(count));

            await ActionLauncher.StartActionAsync(new EmptyIntervalAction(SlotConfig.RespinCounterUpdateDelay));
        }

        /// <summary>
        /// Mirrors StartRespinsAsync: end sound, then the final animation, then the switch back to
        /// SlotModeAfterRespins. The popup-closed and End messages are sent only after both awaited
        /// actions complete.
        /// </summary>
        protected virtual async Task StopRespinsAsync()
        {
            RespinSoundsProvider.PlayRespinEndSound();
            await ActionLauncher.StartActionAsync(GetRespinsFinalAnimation());
            await ActionLauncher.StartActionAsync(SlotSwitcher.GetSwitchAction(SlotModeAfterRespins));
            MachineEnvironment.EventAggregator.SendMessage<TelmeRia.Shared.Slot.Events.SlotEvents.PopupIsClosed>();
            MachineEnvironment.EventAggregator.SendMessage<End>();
        }

        /// <summary>
        /// Passes the raw count, without ReSpinCountCorrection, to the panel's update action, with
        /// sound enabled.
        /// </summary>
        protected Task RetriggerRespins(int count)
        {
            return ActionLauncher.StartActionAsync(CounterPanel.GetManualUpdateAction(count, playSound: true));
        }

        /// <summary>
        /// The moon animation, final sound, optional jackpot sound and panel completion all play
        /// together. The jackpot sound is swapped for a zero-length action when IsMegaJackpotWin is
        /// false.
        /// </summary>
        protected virtual AbstractIntervalAction GetRespinsFinalAnimation()
        {
            return new ParallelInterval(
                GetFinalMoonAnimation(),
                RespinSoundsProvider.GetPlayRespinFinalSoundAction(),
                IsMegaJackpotWin()
                    ? RespinSoundsProvider.GetPlayJackpotWinSoundAction()
                    : new EmptyIntervalAction(0),
                CounterPanel.GetCompleteAction());
        }

        /// <summary>
        /// False when ProgressiveStates is null or not a List&lt;ProgressiveState&gt;; otherwise
        /// true if any entry has non-null checkpoints.
        /// </summary>
        private bool IsMegaJackpotWin()
        {
            if (GameStateMachine.Stop.CurrentResponse.ProgressiveStates is List<ProgressiveState> progressiveStates)
                return progressiveStates.Any(x => x.checkpoints != null);
            return false;
        }

        /// <summary>
        /// Only the first engine that RespinHelper marks as a respin engine supplies the animation;
        /// with no respin engine, a zero-length action is returned.
        /// </summary>
        public virtual AbstractIntervalAction GetFinalMoonAnimation()
        {
            for (var i = 0; i < _reelEngines.Count; i++)
            {
                if (!RespinHelper.IsRespinEngine(i))
                {
                    continue;
                }

                return _reelEngines[i].IconModel.Icon(RespinDollarIcon).GetChildren()[0].GetAnimation("win");
            }

            return new EmptyIntervalAction(0.0f);
        }

        /// <summary>
        /// Shows the icon and animated-icon render objects of every respin engine; the cast assumes
        /// the environment is a MultiEngineMachineEnvironment.
        /// </summary>
        protected void SetRespinHolderVisible()
        {
            var machineEnvironment = (MultiEngineMachineEnvironment)MachineEnvironment;
            for (var i = 0; i < _reelEngines.Count; i++)
            {
                if (!RespinHelper.IsRespinEngine(i))
                {
                    continue;
                }

                var iconRenderObject = machineEnvironment.MultiIconRenderObjects[i];
                var animIconRenderObject = machineEnvironment.MultiAnimIconRenderObjects[i];

                Utils.SetVisibility(iconRenderObject.GameComponent, true);
                Utils.SetVisibility(animIconRenderObject.GameComponent, true);
            }
        }

        /// <summary>
        /// For each respin engine, the engine's reel mapping cuts its part out of the full response
        /// grid. Each cell's icon index, after GetIconForReSpins, is written into the drawable
        /// component of the entity stopped at that reel and row. Cells without a stopped entity are
        /// skipped.
        /// </summary>
        protected void SetRespinViewReels()
        {
            var viewReelsForAllEngines = GameStateMachine.Stop.CurrentResponse.ViewReels;
            var machineEnvironment = (MultiEngineMachineEnvironment)MachineEnvironment;
            for (var i = 0; i < _reelEngines.Count; i++)
            {
                if (!RespinHelper.IsRespinEngine(i))
                {
                    continue;
                }

                var reelEngine = _reelEngines[i];
                var viewReelsForCurrentEngine = machineEnvironment.MultiSlotParams.ReelMappings[i].ExtractSubViewReels(viewReelsForAllEngines);
                for (var j = 0; j < viewReelsForCurrentEngine.Count; j++)
                {
                    for (var k = 0; k < viewReelsForCurrentEngine[j].Count; k++)
                    {
                        var entity = reelEngine.GetStopedEntity(j, k);
                        var icon = GetIconForReSpins(viewReelsForCurrentEngine[j][k]);

                        if (entity == null)
                            continue;

                        entity.Set(DrawIndex, icon);
                    }
                }
            }
        }

        /// <summary>
        /// Identity by default, so each cell keeps its landed icon unless a subclass remaps it.
        /// </summary>
        protected virtual int GetIconForReSpins(int originalId)
        {
            return originalId;
        }

        protected virtual int GetRespinSlotMode()
        {
            return SlotConfig.RespinSlotMode;
        }

        /// <summary>
        /// The launcher is null if Initialize never ran, hence the null-conditional.
        /// </summary>
        public override void Dispose()
        {
            ActionLauncher?.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// AddRef holds the awaiter open until the chosen respin sequence finishes, and Release
        /// runs even when no case matches. At most one branch runs, and start is checked first
        /// because a start also satisfies the retrigger test.
        /// </summary>
        public virtual async void Run(Awaiter<bool> awaiter)
        {
            awaiter.AddRef();

            if (IsRespinsStart)
            {
                await StartRespinsAsync(CurrentResponse.ReSpinCount);
            }
            else if (IsRespinsRetrigger)
            {
                await RetriggerRespins(CurrentResponse.ReSpinCount);
            }
            else if (IsRespinsEnd)
            {
                await StopRespinsAsync();
            }

            awaiter.Release();
        }
    }
}
