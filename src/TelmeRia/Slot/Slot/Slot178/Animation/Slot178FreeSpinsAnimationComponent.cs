/*
 * Runs the slot's respin presentation on top of the Slot137 base component. Initialize attaches
 * lazy animations to the scatter-to-respins transitions. Each Run reads the current and previous
 * responses and sticks icons. It starts respins on the first respin and, on the last respin or a
 * full grid, plays the final sticky-icon sequence, popups, icon reset and balance update. Skip and
 * bet-change messages end whatever the shared ActionLauncher is playing. Initialize must run
 * before Run, since the popup controller is created there.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Shared.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Common;
using TelmeRia.Slot.Common.Denomination;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.Components.ReelsEffects;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Events.RespinEvents;
using TelmeRia.Slot.Events.SkipEvents;
using TelmeRia.Slot.Interfaces;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.RespinsSlot;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot137.Animations;
using TelmeRia.Slot.Slot.Slot137.Respins;
using TelmeRia.Slot.Slot.Slot142.RandomWild;
using TelmeRia.Slot.Slot.Slot178.ReSpin;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common;
using SkipTriggered = TelmeRia.Slot.Events.SkipEvents.Triggered;
using SkipEnabled = TelmeRia.Slot.Events.SkipEvents.Enabled;
using SkipDisabled = TelmeRia.Slot.Events.SkipEvents.Disabled;

namespace TelmeRia.Slot.Slot.Slot178.Animation
{
    internal class Slot178FreeSpinsAnimationComponent
        : Slot137FreeSpinsAnimationComponent<Slot178RespinStateMachine<SpinResponse>>, IListener<SkipTriggered>,
            IListener<BetChanged>
    {
        /// <summary>
        /// Length of each per-icon step in GetQueueAnimationActions; the coin sound and win event
        /// fire at half of it, which is 666 by integer division.
        /// </summary>
        private const int DurationFlyAndIconAnimation = 1333;
        private const string WinReSpinPopupPath = "slot/popups/endrespins/scene.object";
        private readonly IActivityReSpinDetector _activityReSpinsEngineDetector;
        protected readonly Slot178ReSpinStickyIconComponent _reSpinStickyIconComponent;
        private readonly Slot178SoundComponent _soundsComponent;
        private readonly IReelsEffect _frameGlowEffect;
        private SlotPopupController _slotPopupController;

        public Slot178FreeSpinsAnimationComponent(
            ISlot137AnimReelEngine animReelEngine,
            IList<ILandingAnimator> landingAnimators,
            ISlot137Config slotConfig,
            IRespinHelper respinHelper,
            ISlot137RespinCounterPanel counterPanel,
            ISlot137RespinSoundsProvider respinSoundsProvider,
            int animEngineIndex,
            int regularEngineIndex,
            IActivityReSpinDetector activityReSpinsEngineDetector,
            Slot178ReSpinStickyIconComponent reSpinStickyIconComponent,
            Slot178SoundComponent soundsComponent,
            IReelsEffect frameGlowEffect)
            : base(animReelEngine, landingAnimators, slotConfig, respinHelper, counterPanel, respinSoundsProvider,
                animEngineIndex, regularEngineIndex)
        {
            _activityReSpinsEngineDetector = activityReSpinsEngineDetector;
            _reSpinStickyIconComponent = reSpinStickyIconComponent;
            _soundsComponent = soundsComponent;
            _frameGlowEffect = frameGlowEffect;
        }

        public override void Initialize()
        {
            base.Initialize();

            // ShowPopup and ShowWinTooltip use this controller, so they depend on Initialize
            // having run first.
            _slotPopupController = new SlotPopupController(MachineEnvironment.EventAggregator);

            // Recovery only switches reels and sets the counter, while beginning respins wraps
            // that same animation with the glow effect and the counter show action.
            RespinsStateMachine.ScatterToRespinsRecovery
                .SetLazyAnimation(ShowRespinCountAndRespinsRecoveryAnimation);

            RespinsStateMachine.ScatterToBeginRespins
                .SetLazyAnimation(ScatterToStartRespinsAnimation);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // Registers this instance for the SkipTriggered and BetChanged handlers; Unsubscribe
            // removes it before the base teardown, mirroring this order.
            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.EventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }

        protected override IActionSlotSwitcher CreateSlotSwitcher()
        {
            // The switcher is initialized before it is handed to the base class, so callers of
            // SlotSwitcher get a ready instance.
            var switcher = new Slot178SlotSwitcher(
                _reelEngines,
                CounterPanel,
                MachineEnvironment.SlotScene,
                AnimEngineIndex,
                RegularEngineIndex,
                SlotConfig
            );
            switcher.Initialize();
            return switcher;
        }

        protected override AbstractIntervalAction GetRespinsFinalAnimation()
        {
            // No separate closing animation is needed because StopRespinOrFinalAnimation plays all
            // of the respin ending itself.
            return new EmptyIntervalAction();
        }

        protected virtual AbstractIntervalAction ScatterToStartRespinsAnimation(SpinResponse current)
        {
            // These messages go out when the lazy animation is built, not when it plays, so
            // listeners react before the glow starts.
            MachineEnvironment.EventAggregator.SendMessage<PopupIsOpened>();
            MachineEnvironment.EventAggregator.SendMessage(new Start());

            var respinsRecoveryAnimation = ShowRespinCountAndRespinsRecoveryAnimation(current);
            var effect = _frameGlowEffect.GetEffectAction();

            // Plays in order: frame glow, counter show with the respin count, then the reel switch
            // and counter update from the recovery animation.
            return new SequenceInterval(
                effect,
                CounterPanel.GetShowAction(current.ReSpinCount),
                respinsRecoveryAnimation
            );
        }

        private AbstractIntervalAction ShowRespinCountAndRespinsRecoveryAnimation(SpinResponse current)
        {
            // Switches to engine 1 while the counter is set to the response's respin count at the
            // same time.
            return new ParallelInterval(
                SlotSwitcher.GetSwitchAction(1),
                CounterPanel.GetManualUpdateAction(current.ReSpinCount));
        }

        /// <summary>
        /// Returns before AddRef when respins are inactive, so the awaiter is only held, and then
        /// always released in finally, while respin work runs.
        /// </summary>
        public override async void Run(Awaiter<bool> awaiter)
        {
            var current = GameStateMachine.Stop.CurrentResponse;
            var previous = GameStateMachine.Stop.PreviousResponse;
            if (!_activityReSpinsEngineDetector.IsActive(null, current, previous))
                return;

            // The cast requires the injected detector to be a
            // Slot178ReSpinsActivityEngineDetector; any other implementation throws
            // InvalidCastException here.
            var isFullSlot = ((Slot178ReSpinsActivityEngineDetector)_activityReSpinsEngineDetector).IsFullSlot(current);

            try
            {
                awaiter.AddRef();

                // A full grid reached while the previous response had no respins goes straight to
                // the final animation, skipping icon sticking and respin start.
                if (isFullSlot && previous.ReSpinCount == 0)
                {
                    MachineEnvironment.Footer.ToBusySpin();
                    await StopRespinOrFinalAnimation(current, previous, isFullSlot);
                    return;
                }

                // Icons are stuck before the first-respin start and the final check, so the final
                // animation sees this spin's sticky icons.
                await ProcessRespin();

                if (_activityReSpinsEngineDetector.IsFirstReSpin(current, previous))
                    await StartRespinsAsync(current.ReSpinCount);

                if (_activityReSpinsEngineDetector.IsLastReSpin(current, previous) ||
                    isFullSlot)
                    await StopRespinOrFinalAnimation(current, previous, isFullSlot);
            }
            finally
            {
                awaiter.Release();
            }
        }
        private async Task StopRespinOrFinalAnimation(SpinResponse current, SpinResponse previous,
            bool isFullSlot)
        {
            // Stops here if the component was disposed while an earlier await was pending.
            if (_isDisposed)
                return;

            _soundsComponent.PlaySound(Slot178SoundType.MightyCashTrigger);

            // Only the first sub-view grid is animated and later reset to idle.
            var winningGrid = _responseHolder.SubViewReels[0];
            await _reSpinStickyIconComponent.AnimateAllIconsTogether(winningGrid);

            // A full grid also saves every cash icon and shows the multi-win tooltip before the
            // per-icon sequence.
            if (isFullSlot)
            {
                await _reSpinStickyIconComponent.SaveAllMightyCashIcons();

                await ShowWinTooltip();
            }

            await ActionLauncher.StartActionAsync(FinalAnimateMightyCashIcons(current, previous));
            // With a previous respin count of 0, as on the direct full-grid path, no respins were
            // running, so neither stopping nor the win popup happens; otherwise both run
            // concurrently.
            if ((previous?.ReSpinCount ?? 0) != 0)
                await Task.WhenAll(
                    StopRespinsAsync(),
                    ShowPopup(current.WinAmount));

            // Icons return to idle and are unstuck only after the whole sequence and popup finish,
            // and only then is the win sent.
            _reSpinStickyIconComponent.SetToIdleStateAllStickyIcons(winningGrid);
            _reSpinStickyIconComponent.UnStickIcons();

            UpdateUserBalance(current.WinAmount);
        }



        private async Task ShowPopup(long winAmount)
        {
            var popup = await MachineEnvironment.SlotUiControlFactory
                .CreateAndInitializeAsync<InnerJackpotPopupV3>(WinReSpinPopupPath);
            popup.SetWin(winAmount);
            await _slotPopupController.ShowAsyncV3(popup);
        }

        private async Task ShowWinTooltip()
        {
            var popup = await MachineEnvironment.SlotUiControlFactory
                .CreateAndInitializeAsync<Slot178MultiWinPopup>();
            await _slotPopupController.ShowAsyncV3(popup);
        }

        private void UpdateUserBalance(long winAmount)
        {
            // The async send is not awaited, so the balance update does not delay the end of the
            // respin flow.
            MachineEnvironment.EventAggregator.SendMessageAsync(new Win(winAmount));
        }

        private Task ProcessRespin()
        {
            return _reSpinStickyIconComponent.StickIconsAsync();
        }

        protected override async Task StartRespinsAsync(int count)
        {
            // The glow effect finishes before the base respin start begins.
            await ActionLauncher.StartActionAsync(_frameGlowEffect.GetEffectAction());
            await base.StartRespinsAsync(count);
        }

        protected virtual AbstractIntervalAction FinalAnimateMightyCashIcons(
            SpinResponse current,
            SpinResponse previous)
        {
            // Builds a parallel action. On the last respin it adds the final sound and counter
            // completion. Its main branch enables skip, queues each sticky icon, optionally sends
            // the X2 effect, then disables skip and announces an open popup.
            var twoXWinAction = CheckAndGetActionX2(current);

            var enableSkip = new FuncIntervalAction(() =>
                {
                    MachineEnvironment.EventAggregator.SendMessage<SkipEnabled>();
                }
            );


            var disableSkip = new FuncIntervalAction(
                () =>
                {
                    MachineEnvironment.EventAggregator.SendMessageAsync<SkipDisabled>();
                    MachineEnvironment.EventAggregator.SendMessageAsync<PopupIsOpened>();
                }
            );

            var sequenceAnimation = new List<AbstractIntervalAction>
            {
                enableSkip,
                GetQueueAnimationActions(),
                twoXWinAction,
                disableSkip
            };

            var result = new List<AbstractIntervalAction>();
            if (_activityReSpinsEngineDetector.IsLastReSpin(current, previous))
            {
                result.Add(RespinSoundsProvider.GetPlayRespinFinalSoundAction());
                result.Add(CounterPanel.GetCompleteAction());
            }

            result.Add(new SequenceInterval(sequenceAnimation));

            return new ParallelInterval(result);
        }

        private AbstractIntervalAction CheckAndGetActionX2(SpinResponse current)
        {
            if (((Slot178ReSpinsActivityEngineDetector)_activityReSpinsEngineDetector).IsFullSlot(current))
            {
                // Only a full grid sends the X2 win effect; otherwise an empty action keeps the
                // sequence shape unchanged.
                return new FuncIntervalAction(
                    () => MachineEnvironment.EventAggregator.SendMessageAsync(
                        new Slot178WinEffectEvent(WinType.X2, current.WinAmount, int.MaxValue))
                );
            }

            return new EmptyIntervalAction();
        }

        protected virtual IList<IconIndex> GetStickyIcons(SpinResponse spinResponse)
        {
            return spinResponse.FromStickyIndexes();
        }

        private AbstractIntervalAction GetQueueAnimationActions()
        {
            // Reads the response at build time, not at play time, so prices use the bet of the
            // stop that triggered the sequence.
            var currentResponse = GameStateMachine.Stop.CurrentResponse;
            var actions = new List<AbstractIntervalAction>();
            long sum = 0;

            foreach (var index in GetStickyIcons(currentResponse))
            {
                // Icon price is the pay-table price of the drawable index times the response bet;
                // the bet must be non-null here.
                var price = DenominationHelper
                                .GetIconPrice(
                                    MachineEnvironment
                                        .ResponseWrapper
                                        .GameResponse
                                        .payTable,
                                    index
                                        .DrawableIndex
                                ) *
                            currentResponse
                                .Bet!
                                .Value;

                // Running total: icon prices 10 and 20 produce win events carrying 10, then 30.
                sum += price;
                // Copying into a local makes each closure keep this iteration's total instead of
                // the final sum.
                var iconSum = sum;
                // Each step lasts at least the full duration, with the icon animation alongside
                // and the sound and event at the midpoint; steps play one after another.
                actions.Add(new ParallelInterval(
                    new EmptyIntervalAction(DurationFlyAndIconAnimation),
                    _reSpinStickyIconComponent.AnimateSingleIcon(index),
                    new SequenceInterval(
                        new EmptyIntervalAction(DurationFlyAndIconAnimation / 2),
                        new FuncIntervalAction(() =>
                        {
                            _soundsComponent.PlaySound(Slot178SoundType.RespinCoinsFly);
                            MachineEnvironment.EventAggregator.SendMessageAsync(new Slot178WinEffectEvent(
                                WinType.Active,
                                iconSum,
                                index.Line * 5 +
                                index.Reel
                            ));
                        })
                    )));
            }

            return new SequenceInterval(actions);
        }

        public void Handle(SkipTriggered message)
        {
            StopAnimation();
        }

        public void Handle(BetChanged message)
        {
            StopAnimation();
        }

        private void StopAnimation()
        {
            // Does nothing when there is no launcher or nothing has started, so a skip or bet
            // change outside the sequence is harmless.
            if (ActionLauncher?.Started != true)
                return;

            ActionLauncher.End();
        }
    }

   
}
