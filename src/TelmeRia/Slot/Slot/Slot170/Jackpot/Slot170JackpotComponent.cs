/*
 * Runs the Slot170 jackpot panel: it builds the inner panel and keeps its social jackpot items
 * dimmed or shown to match the helper's eligibility for the current bet. Bet changes, jackpot
 * update events and free-spin state transitions all lead back to ChangeStateSocialJackpotPanel or
 * SetJackpotPanelActive. Jackpot updates also animate changed prizes through a
 * CountAnimationStrategy and store the new values in the helper. On the first InitToIdle
 * transition, unless a bonus, scatter or free spins was seen at init, it asks for an eligible bet
 * and raises the feature value toward it. Initialize must run before updates, because it creates
 * the strategy and finds the holder.
 */
namespace TelmeRia.Slot.Slot.Slot170.Jackpot
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Shared.Slot.Common.Events;
    using TelmeRia.Slot.Components.InnerJackpot;
    using TelmeRia.Slot.Events.BetEvents;
    using TelmeRia.Slot.Events.Jackpot;
    using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
    using TelmeRia.Slot.Slot.Slot166.Jackpot;
    using TelmeRia.Slot.SlotCommon.Slot166;
    using Monosyne.Components;
    using Monosyne.Ext;
    using Monosyne.Scene.V3;
    using ReelsEngine.V2ToV3Migration;
    using Slots.Common;
    using Slots.Common.API.Model.Machine;

    internal class Slot170JackpotComponent : InnerJackpotComponent,
        IListener<JackpotUpdateEvent>,
        IListener<Slot166GetJackpotIndexEvent>
    {
        private readonly Slot170JackpotHelper _slotJackpotHelper;
        private readonly FreeSpinsActivityEngineDetector _detector = new FreeSpinsActivityEngineDetector();
        private bool _isLockEligibility;
        private IAnimationStrategy _animationStrategy;
        private GameComponent _jackpotHolder;
        private readonly int _socialJackpotStartIndex;

        public Slot170JackpotComponent(Slot170JackpotHelper slotJackpotHelper)
            : base(8, Slot170Constants.JackpotRange.Select(i => $"{"jackpot_"}{i}").ToList())
        {
            _slotJackpotHelper = slotJackpotHelper;
            // Social item i is checked against helper index i + 8. For example, social item 0 asks
            // the helper about index 8.
            _socialJackpotStartIndex = 8;
        }

        public override void Initialize()
        {
            base.Initialize();
            // Once this strategy exists, Handle(JackpotUpdateEvent) stops returning early.
            // TryUpdateJackpotPrizes always has a current strategy to deinitialize.
            _animationStrategy = new CountAnimationStrategy(MachineEnvironment.Game.FramePulse);
            _jackpotHolder = MachineEnvironment.SlotScene.FindById("jackpot");
        }

        protected override void InitializeJackpotPanel()
        {
            Panel = new Slot170InnerJackpotPanel(
                MachineEnvironment.SlotScene,
                MachineEnvironment.CancellationTokenSource,
                _jackpotsCount,
                _jackpotNames);
            // The panel must be initialized before the dimming call, because its social item list
            // is only filled in Initialize.
            Panel.Initialize();
            ChangeStateSocialJackpotPanel(MachineEnvironment.BetManager.TotalFeatureValue);
        }

        public override void Deinitialize()
        {
            // The null check covers a Deinitialize that runs before Initialize has created the
            // strategy.
            _animationStrategy?.Deinitialize();
            base.Deinitialize();
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.InitToIdle.Triggered += OnInitToIdleTriggered;
            GameStateMachine.FreeSpin.ParamedEntered += JackpotPanelLock;
            GameStateMachine.EndOfFreeSpins.ParamedEntered += JackpotPanelUnlock;
            GameStateMachine.InitGame.ParamedEntered += InitGameParamedEntered;
        }

        public override void Unsubscribe()
        {
            // GameStateMachine may be null at this point, so the detach is skipped and only the
            // base unsubscribes.
            if (GameStateMachine != null)
            {
                GameStateMachine.InitToIdle.Triggered -= OnInitToIdleTriggered;
                GameStateMachine.FreeSpin.ParamedEntered -= JackpotPanelLock;
                GameStateMachine.EndOfFreeSpins.ParamedEntered -= JackpotPanelUnlock;
                GameStateMachine.InitGame.ParamedEntered -= InitGameParamedEntered;
            }

            base.Unsubscribe();
        }

        private void InitGameParamedEntered(SpinResponse current, SpinResponse previous)
        {
            // The OR keeps the flag sticky: once a bonus, scatter or active free spins has been
            // seen, it stays true. OnInitToIdleTriggered reads it to skip the bet adjustment.
            _isLockEligibility = _isLockEligibility
                || current.IsBonus
                || current.IsScatter
                || _detector.IsActive(current.ViewReels, current, previous);
        }

        public override void Handle(BetChanged message)
        {
            base.Handle(message);
            // After the base handling, the helper gets the new total bet and the social items are
            // re-dimmed for it.
            ChangeStateSocialJackpotPanel(message.TotalBet);
        }

        public void Handle(Slot166GetJackpotIndexEvent message)
        {
            // The prize is cast to long, which drops any fraction, and Index is set before Release
            // is called.
            message.Index = _slotJackpotHelper.GetActiveJackpotIndex((long)message.Prize);
            message.Release();
        }

        public void ChangeStateSocialJackpotPanel(long totalBet, string state = "default")
        {
            // The bet is stored first so that the IsActive checks in the predicate below are made
            // against it.
            _slotJackpotHelper.SetCurrentBet(totalBet);

            ((Slot170InnerJackpotPanel)Panel).SetSocialJackpotPanelDimmedState(
                i => _slotJackpotHelper.IsActive(i + _socialJackpotStartIndex),
                state);
        }

        protected override List<ProgressiveState> GetProgressiveStates(SpinResponse current)
        {
            var currentJackpots = current?.ProgressiveStates;
            // This returns null when there are fewer states than the panel's jackpot count, and
            // otherwise only the first JackpotCount states. For example, with a count of 8, ten
            // states give the first eight and seven states give null.
            return currentJackpots == null || currentJackpots.Count < Panel.JackpotCount ? 
                null : 
                currentJackpots.Take(Panel.JackpotCount).ToList();
        }

        private void JackpotPanelUnlock(SpinResponse current, SpinResponse previous)
        {
            SetJackpotPanelActive(true);
        }

        private void JackpotPanelLock(SpinResponse current, SpinResponse previous)
        {
            SetJackpotPanelActive(false);
        }

        private void SetJackpotPanelActive(bool isActive)
        {
            // While inactive, the holder is dimmed and the predicate below is always true, so
            // every social item gets "default". While active, the holder returns to "default" and
            // each item is dimmed only where the helper reports it inactive.
            if (isActive)
            {
                _jackpotHolder.PostStateMachineEvent("default");
            }
            else
            {
                _jackpotHolder.PostStateMachineEvent("dimmed");
            }

            ((Slot170InnerJackpotPanel)Panel).SetSocialJackpotPanelDimmedState(
                i => !isActive || _slotJackpotHelper.IsActive(i + _socialJackpotStartIndex),
                "default");
        }

        public void Handle(JackpotUpdateEvent message)
        {
            // Updates that arrive before Initialize has created the strategy are ignored.
            if (_animationStrategy == null)
            {
                return;
            }

            // The social items are re-dimmed only when the helper accepts new eligibility data.
            if (_slotJackpotHelper.TrySetEligibilityData(message))
            {
                ChangeStateSocialJackpotPanel(MachineEnvironment.BetManager.TotalFeatureValue);
            }
            
            TryUpdateJackpotPrizes(message.Prizes);
        }

        private void TryUpdateJackpotPrizes(IList<double> messagePrizes)
        {
            if (messagePrizes == null)
            {
                return;
            }

            // Prizes are truncated to long before they are compared with the helper's stored
            // values.
            var prizes = messagePrizes.Select(p => (long)p).ToArray();
            // A new strategy is made on every update; it replaces the previous one, which is
            // deinitialized, only when something changed.
            var animationStrategy = new CountAnimationStrategy(MachineEnvironment.Game.FramePulse);
            var needProcess = false;

            for (var i = 0; i < prizes.Length; i++)
            {
                var currentPrize = _slotJackpotHelper.GetCurrentPrize(i);
                var messagePrize = prizes[i];
                // Only jackpots whose value differs are animated from the old value to the new
                // one. For example, a stored 1000 and an incoming 1200 count from 1000 to 1200.
                if (currentPrize != messagePrize)
                {
                    var jackpot = ((Slot170InnerJackpotPanel)Panel)
                        .GetSocialJackpotItem(i);
                    animationStrategy.AddAction(jackpot, currentPrize, messagePrize);
                    needProcess = true;
                }
            }

            // When nothing changed, the new strategy is dropped and the helper's prizes are left
            // as they were.
            if (needProcess)
            {
                _animationStrategy.Deinitialize();
                _animationStrategy = animationStrategy;
                // The helper stores the new prizes before the animation runs, so the next update
                // compares against them.
                _slotJackpotHelper.SetPrizes(prizes);
                _animationStrategy.ProcessActions();
            }
        }

        private async void OnInitToIdleTriggered(Monosyne.Events.Event obj)
        {
            // The handler detaches itself, so it runs only on the first InitToIdle transition.
            GameStateMachine.InitToIdle.Triggered -= OnInitToIdleTriggered;
            var betManager = MachineEnvironment.BetManager;
            if (_isLockEligibility ||
                _slotJackpotHelper.DontDisplayEligibility)
            {
                ChangeStateSocialJackpotPanel(MachineEnvironment.BetManager.TotalFeatureValue);
                return;
            }

            var getFeatureEvent = new Xmas3EligibilityEvent(betManager.TotalFeatureValue);
            MachineEnvironment.EventAggregator.SendMessageAsync(getFeatureEvent);
            // The event is sent asynchronously, and SelectedBet is read only after its Task
            // completes.
            await getFeatureEvent.Task;
            if (getFeatureEvent.SelectedBet <= betManager.TotalFeatureValue)
            {
                ChangeStateSocialJackpotPanel(MachineEnvironment.BetManager.TotalFeatureValue);
                return;
            }

            // Each step raises the feature value once. The loop stops at the maximum even if the
            // selected bet is not reached.
            while (betManager.TotalFeatureValue < getFeatureEvent.SelectedBet)
            {
                if (betManager.TotalFeatureValue >= betManager.MaxFeatureValue)
                {
                    break;
                }

                betManager.IncreaseFeature();
            }

            // Other listeners get a single BetChanged message with the final lines and feature
            // value, after all the increases.
            MachineEnvironment.EventAggregator.SendMessage(new BetChanged(betManager.LinesCount, betManager.TotalFeatureValue, false));
        }
    }
}
