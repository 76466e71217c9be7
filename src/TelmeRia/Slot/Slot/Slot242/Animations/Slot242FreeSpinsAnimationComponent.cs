/*
 * Runs the respin presentation: starting respins, retriggers, recovery after a reload, and the
 * final payout. Each stage builds Monosyne interval actions and runs them through one shared
 * ActionLauncher, awaiting each before the next step. A sticky processor holds the pig icons
 * across respins, and a counter panel shows the remaining spins. Initialize must run before any
 * stage, since it resolves the scene nodes, the respin engine list and the drawable component
 * index. The launcher is paused whenever the game scene goes inactive.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot189;
using TelmeRia.Slot.Slot.Slot242.PigProcessors;
using TelmeRia.Slot.Slot.Slot242.Popups;
using TelmeRia.Slot.Slot.Slot242.Sticky;
using TelmeRia.Slot.SlotCommon.Slot242;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using ReelsEngine.Components;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.Utils;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Hel = TelmeRia.Slot.Slot.Slot242.Slot242Helper;

namespace TelmeRia.Slot.Slot.Slot242.Animations
{
    /// <summary>
    /// Receives OnRespinRetrigger through the event aggregator once Subscribe has registered it.
    /// </summary>
    class Slot242FreeSpinsAnimationComponent
        : Slot242FreeSpinsAnimationComponentBase, IListener<Slot242Events.OnRespinRetrigger>
    {
        private readonly Slot242Config _slotConfig;
        private readonly ISlot242StickyProcessor _stickyProcessor;
        private readonly IActionSlotSwitcher _slotSwitcher;
        private readonly ISlot137RespinCounterPanel _counterPanel;
        private readonly Slot242PigProcessorController _pigProcessorController;
        private readonly ISlot242PopupController _popupController;
        private readonly ActionLauncher _actionLauncher;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly IBetManagerProvider _betManagerProvider;
        private readonly IEventAggregator _eventAggregator;

        private Monosyne.Scene.V3.AbstractNode _startRespinsTooltip;
        private Monosyne.Scene.V3.AbstractNode _superJackpot;
        private IReadOnlyList<ReelEngine> _respinReelEngines;
        private Index _drawableIndex;

        /// <summary>
        /// In this file it offsets the recovered counter value: a response with ReSpinCount 5 is
        /// shown as 4 on the panel.
        /// </summary>
        protected override int ReSpinCountCorrection => -1;

        protected override System.Func<int, bool> IsPlusSpinIcon => _pigProcessorController.IsPlusSpinIcon;

        private long Bet => _betManagerProvider.BetManager.FeatureValue;

        private long TotalBet => _betManagerProvider.BetManager.TotalFeatureValue;

        public Slot242FreeSpinsAnimationComponent(IList<ILandingAnimator> landingAnimators,
                                                  Slot242Config slotConfig,
                                                  ISlot242StickyProcessor stickyProcessor,
                                                  IActionSlotSwitcher slotSwitcher,
                                                  ISlot137RespinCounterPanel counterPanel,
                                                  Slot242PigProcessorController pigProcessorController,
                                                  ISlot242PopupController popupController,
                                                  ActionLauncher actionLauncher,
                                                  ISlotSceneProvider slotSceneProvider,
                                                  IBetManagerProvider betManagerProvider,
                                                  IEventAggregator eventAggregator)
            : base(landingAnimators, slotConfig)
        {
            _slotConfig = slotConfig;
            _stickyProcessor = stickyProcessor;
            _slotSwitcher = slotSwitcher;
            _counterPanel = counterPanel;
            _pigProcessorController = pigProcessorController;
            _popupController = popupController;
            _actionLauncher = actionLauncher;
            _slotSceneProvider = slotSceneProvider;
            _betManagerProvider = betManagerProvider;
            _eventAggregator = eventAggregator;
        }

        public void Handle(Slot242Events.OnRespinRetrigger message)
        {
            // A zero-length placeholder animation is passed, so a retrigger message only drives
            // the counter panel update.
            RetriggerRespinsAsync(new EmptyIntervalAction(0f));
        }

        public override void Initialize()
        {
            base.Initialize();

            _startRespinsTooltip = _slotSceneProvider.SlotScene.FindById<Monosyne.Scene.V3.AbstractNode>("start_respin_popup");
            _superJackpot = _slotSceneProvider.SlotScene.FindById<Monosyne.Scene.V3.AbstractNode>("super_jackpot");
            // Holds every engine except the regular one, so list positions shift past the regular
            // index. With four engines and RegularEngineIndex 0, entry 0 here is _reelEngines[1].
            // GetPlusSpinWinAnimation indexes this list by an icon's Line.
            _respinReelEngines =
                new ReadOnlyCollection<ReelEngine>(_reelEngines.Where((t, i) => i != _slotConfig.Regular.RegularEngineIndex).ToList());
            // Resolved once from the first engine, then written onto entities of whichever respin
            // engine performs a substitution.
            _drawableIndex = _reelEngines.First().EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            // Detached in Unsubscribe, not in Dispose.
            _slotSceneProvider.GameScene.ActiveChanged += OnActiveChanged;
        }

        public override void Subscribe()
        {
            base.Subscribe();

            _eventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            _slotSceneProvider.GameScene.ActiveChanged -= OnActiveChanged;
            _eventAggregator.RemoveListener(this);

            base.Unsubscribe();
        }

        private void OnActiveChanged(GameComponent pulser)
        {
            // While the scene is inactive, launched actions stop advancing, so any await on them
            // here waits until the scene is active again.
            _actionLauncher.Pause = !pulser.Active;
        }

        protected override async Task StartRespinsAsync(int count)
        {
            // The intro sequence, free spin animation and bank pig win all finish before the
            // respin Start event is sent.
            await _actionLauncher.StartActionAsync(
                new SequenceInterval(
                    new DelayAction(_slotConfig.Respins.DelayBeforeRespinsStart),
                    CreateFreeSpinAnimation(CurrentResponse),
                    _stickyProcessor.GetBankPigIconsWinAnimation()));

            _eventAggregator.SendMessage(new TelmeRia.Slot.Events.RespinEvents.Start { WinAmount = 0L });

            // Seeds the respin engines from the current response's view reels, passing the
            // pig-icon predicate and a factory for the empty icon id.
            Slot189Helper.CopyViewReelsToRespinGame(
                CurrentResponse.ViewReels,
                _reelEngines,
                _pigProcessorController.IsPigIcon,
                () => _slotConfig.Respins.EmptyIconId);

            // Sticky state and pig counters are prepared before the tooltip and the slot mode
            // switch run.
            _stickyProcessor.PreStickIcons(-1);
            _stickyProcessor.InitPigCounters();

            await _actionLauncher.StartActionAsync(new SequenceInterval(
                _startRespinsTooltip.GetAnimation("anim"),
                _slotSwitcher.GetSwitchAction(_slotConfig.Respins.RespinSlotMode),
                _counterPanel.GetShowAction(count)));

            // Sticking is awaited only after the switch to respin mode and the counter panel show
            // have finished.
            await _stickyProcessor.StickIconsAsync();
        }

        protected override Task RetriggerRespinsAsync(AbstractIntervalAction animation)
        {
            // The counter update uses ReSpinCount with no correction, unlike recovery, and runs
            // alongside the supplied animation.
            var par = new ParallelInterval(
                animation,
                _counterPanel.GetManualUpdateAction(CurrentResponse.ReSpinCount, true));

            return _actionLauncher.StartActionAsync(par);
        }

        protected override async Task StopRespinsAsync()
        {
            // Sticking is awaited first, so the win animation plays on settled icons.
            await _stickyProcessor.StickIconsAsync();

            await _actionLauncher.StartActionAsync(new SequenceInterval(_stickyProcessor.GetWinAnimation(), new DelayAction(_slotConfig.Respins.DelayBeforeRespinsEnd)));

            // The red pig win is based on Bet, while the jackpot uses TotalBet and the first
            // configured progressive id. First throws if that id list is empty.
            var winAmount = Hel.GetRedPigWin(CurrentResponse, Bet);

            var jackpotWin = Hel.GetSuperJackpotWin(
                CurrentResponse,
                _slotConfig.Respins.SuperJackpotProgressiveId.First(),
                TotalBet);

            // Suppose a red pig win of 500 and a jackpot of 2000. The Update and first Win
            // messages carry 2000, the end popup shows 2500, End carries 500, and the final Win
            // carries 2500.
            if (jackpotWin > 0L)
            {
                await _actionLauncher.StartActionAsync(_superJackpot.GetAnimation("win"));
                await _popupController.ShowPopupAsync(_slotConfig.Respins.SuperJackpotWinPopupPath, jackpotWin);

                _eventAggregator.SendMessage(new TelmeRia.Slot.Events.RespinEvents.Update(jackpotWin));
                _eventAggregator.SendMessage(new TelmeRia.Shared.Slot.Events.SlotEvents.Win(jackpotWin, CurrentResponse.FreeSpinsAmount));

                await _actionLauncher.StartActionAsync(new DelayAction(_slotConfig.Respins.DelayAfterJackpotWin));
            }

            await _popupController.ShowPopupAsync(_slotConfig.Respins.RespinsEndPopupPath, winAmount + jackpotWin);

            await _actionLauncher.StartActionAsync(new SequenceInterval(
                GetRespinsFinalAnimation(), _slotSwitcher.GetSwitchAction(_slotConfig.Respins.RegularSlotMode)));

            // Icons are unstuck only after the switch back to regular mode has played.
            _stickyProcessor.UnStickIcons();

            _eventAggregator.SendMessage(new TelmeRia.Slot.Events.RespinEvents.End { WinAmount = winAmount });
            _eventAggregator.SendMessage(new TelmeRia.Shared.Slot.Events.SlotEvents.Win(winAmount + jackpotWin, CurrentResponse.FreeSpinsAmount));
        }

        protected override Task StickIconsAsync()
        {
            return _stickyProcessor.StickIconsAsync();
        }

        protected override AbstractIntervalAction GetStartRespinsAction()
        {
            // The sequence cannot end before StartRespinsAsync has completed and set Skip on this
            // wait action. A caller running the returned action therefore waits for the whole
            // start flow.
            var waitAction = new WaitAction();
            var start = new FuncIntervalAction(async () =>
            {
                await StartRespinsAsync(CurrentResponse.ReSpinCount);
                waitAction.Skip = true;
            });

            return new SequenceInterval(start, waitAction);
        }

        protected override AbstractIntervalAction GetRespinsRecoveryAnimation(SpinResponse current)
        {
            // Recovery sends a popup-opened message with a null payload. Its Start event carries
            // the red pig win already reached in the recovered response, not zero.
            _eventAggregator.SendMessage<TelmeRia.Shared.Slot.Events.SlotEvents.PopupIsOpened>(null);
            _eventAggregator.SendMessage(new TelmeRia.Slot.Events.RespinEvents.Start { WinAmount = Hel.GetRedPigWin(current, Bet) });

            // All four recovery steps start together, and the counter panel shows the corrected
            // spin count.
            return new ParallelInterval(
                _slotSwitcher.GetSwitchAction(_slotConfig.Respins.RespinSlotMode),
                new FuncIntervalAction(() => _counterPanel.ManualUpdate(current.ReSpinCount + ReSpinCountCorrection)),
                new FuncIntervalAction(() => _stickyProcessor.UpdatePigCounters()),
                _counterPanel.GetRecoveryAction());
        }

        protected override AbstractIntervalAction GetRespinsFinalAnimation()
        {
            return _counterPanel.GetCompleteAction();
        }

        protected override AbstractIntervalAction GetPlusSpinWinAnimation(IReadOnlyList<IconIndex> icons)
        {
            // One animation per icon, each on the respin engine chosen by its Line, all run in
            // parallel.
            return new ParallelInterval(
                icons.Select(x => GetStartIconAnimationAndSubstitute(_respinReelEngines[x.Line], x, "anim")).ToList());
        }

        protected override AbstractIntervalAction GetStartIconAnimationAndSubstitute(ReelEngine reelEngine,
                                                                                     IconIndex icon,
                                                                                     string animation)
        {
            // Skipped by the animation's completion callback. It holds the result open until the
            // icon animation has actually ended.
            var waitAction = new WaitAction();
            // Captured when the action is built, before any substitution changes position 0 of
            // this reel. Only that position is touched.
            var drawId = reelEngine.GetStopedIconIndex(icon.Reel, 0);
            var playAnimation = new FuncIntervalAction(() =>
            {
                var entity = reelEngine.GetForceStopedEntity(icon.Reel, 0);

                reelEngine.StartAnimation(entity, animation, () =>
                {
                    waitAction.Skip = true;
                });
            });

            // Runs after DelayBeforeSubstitute, possibly while the animation is still playing. It
            // replaces the draw id with EmptyIconId.
            var substituteAnimation = new FuncIntervalAction(() =>
            {
                var entity = reelEngine.GetForceStopedEntity(icon.Reel, 0);

                reelEngine.SubstituteEntity(
                    icon.Reel,
                    0,
                    drawId,
                    _slotConfig.Respins.EmptyIconId);

                // Also marks the entity fetched before the substitution as the empty icon through
                // the drawable component.
                entity.Set(_drawableIndex, _slotConfig.Respins.EmptyIconId);
            });

            var parallelAnimation = new ParallelInterval(
                playAnimation,
                new SequenceInterval(
                    new DelayAction(_slotConfig.Respins.DelayBeforeSubstitute),
                    substituteAnimation));

            // Because the wait action follows the parallel part, the result ends only when both
            // the delay-plus-substitute branch and the animation callback are done.
            return new SeriesAction(parallelAnimation, waitAction);
        }

        protected override void UpdateCounterPanel(int respinCount, bool playSound)
        {
            _counterPanel.ManualUpdate(respinCount, playSound);
        }

        protected override void UpdatePigCounters()
        {
            _stickyProcessor.UpdatePigCounters();
        }

        protected override void RemoveSubstitutedIcons()
        {
            // Animations are stopped on every respin engine before entities carrying
            // SubstituteSystem.SubstituteMarker are removed.
            _respinReelEngines.ForEach(x => x.StopAllAnimations());
            _respinReelEngines.ForEach(x => x.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker));
        }

        public override void Dispose()
        {
            // The launcher is disposed here, before the base disposal.
            _actionLauncher?.Dispose();

            base.Dispose();
        }
    }
}
