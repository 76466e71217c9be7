/*
 * Drives the key-progression indicator. When the feature value is at or above the highest
 * denomination bet it shows a key counter; otherwise it shows a character with an activate button.
 * It pops info bubbles at start, after a set number of spins and after a progressive bonus. Slot
 * events lock, unlock, hide or show the activate button, and clicking it switches the bet to the
 * denomination bet. Two frame-driven timers share the bubble flags: one hides an open bubble, the
 * other fires idle animations at random intervals only while no bubble is up. Initialize must run
 * before any handler, since the UI and timers are created there.
 */
using System;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.Slot.Events.SoundEvents;
using TelmeRia.Slot.Slot.Slot125;
using TelmeRia.Slot.SlotCommon.Slot237;
using Monosyne;
using Monosyne.Events;
using Monosyne.Ext.Utils;
using Monosyne.Input;
using Slots.Common;
using SlotEvents = TelmeRia.Shared.Slot.Events.SlotEvents;
using RespinEvents = TelmeRia.Slot.Events.RespinEvents;

namespace TelmeRia.Slot.Slot.Slot237.KeyIndicator
{
    internal class Slot237KeyProgressionIndicatorComponent : ListenerSlotComponent,
        IRunnerComponent,
        IListener<BetChanged>,
        IListener<SlotEvents.OnBonus>,
        IListener<SlotEvents.ProgressiveBonusCompleted>,
        IListener<SlotEvents.ProgressiveBonusFinished>,
        IListener<SlotEvents.BonusCanceled>,
        IListener<StartFreeSpinsClose>,
        IListener<Recovery>,
        IListener<End>,
        IListener<SlotEvents.PopupIsOpened>,
        IListener<SlotEvents.PopupIsClosed>,
        IListener<Decelerate>,
        IListener<RespinEvents.Start>,
        IListener<RespinEvents.End>
    {
        private readonly ISlot237KeyIndicatorConfig _keyIndicatorConfig;

        /// <summary>
        /// Id and bet value of the last denomination feature entry; the value is the threshold used
        /// by IsFirstDenomination.
        /// </summary>
        private int _denominationBetId;
        private double _denominationBet;
        /// <summary>
        /// The denomination side last applied to the UI, so that BetChanged restyles the indicator
        /// only when a bet change crosses the threshold.
        /// </summary>
        private bool _isFirstDenomination;

        /// <summary>
        /// Counts spins below the threshold outside free spins, toward the one-time spin bubble.
        /// </summary>
        private int _spinCounter;
        /// <summary>
        /// _isBubbleShowing is true while an appear or hide animation runs, and _isBubbleVisible is
        /// true once the bubble has fully appeared; together they keep ShowBubble and HideBubble
        /// from overlapping.
        /// </summary>
        private bool _isBubbleVisible;
        private bool _isBubbleShowing;
        /// <summary>
        /// Makes the spin-count bubble fire at most once for the component's lifetime.
        /// </summary>
        private bool _isBubbleShownAfterSpins;

        private GameTimer _keyIdleTimer;
        private GameTimer _bubbleHideTimer;

        private Slot237KeyProgressionIndicatorUi _keyProgressionIndicatorUi;

        public Slot237KeyProgressionIndicatorComponent(ISlot237KeyIndicatorConfig keyIndicatorConfig)
        {
            _keyIndicatorConfig = keyIndicatorConfig;
        }

        public override void Initialize()
        {
            base.Initialize();

            _denominationBetId = StartGameResponse.GetDenominationFeature().Last();
            _denominationBet = MachineEnvironment.BetManager.GetBetValue(_denominationBetId);

            _keyProgressionIndicatorUi = new Slot237KeyProgressionIndicatorUi(MachineEnvironment.SlotScene);
            _keyProgressionIndicatorUi.ActivateClicked += OnActivateClicked;
            _keyProgressionIndicatorUi.BubbleCloseClicked += OnBubbleCloseClicked;

            // Both timers are created stopped; ShowBubble starts the hide timer and
            // InitKeysIndicator starts the idle timer.
            _bubbleHideTimer = new GameTimer(_keyIndicatorConfig.BubbleHideTime, MachineEnvironment.Game.FramePulse);
            _bubbleHideTimer.Elapsed += OnBubbleHideTimer;
            _bubbleHideTimer.Stop();

            _keyIdleTimer = new GameTimer(_keyIndicatorConfig.IdleMaxInterval, MachineEnvironment.Game.FramePulse);
            _keyIdleTimer.Elapsed += OnIdleTimer;
            _keyIdleTimer.Stop();

            // Releasing a touch anywhere on the panel hides a visible bubble.
            MachineEnvironment.Game.Platform.TouchPanel.Up += OnTouchPanelUp;

            // Order matters: the counter text is set first, then the indicator mode (which starts
            // the idle timer), then the start bubble, all after the UI exists.
            SetKeysCounter(StartGameResponse);
            InitKeysIndicator();
            ShowBubbleOnStart();
        }

        public void Handle(BetChanged message)
        {
            if (_isFirstDenomination != IsFirstDenomination())
                UpdateKeysIndicator();
        }
        
        public void Handle(SlotEvents.OnBonus message)
        {
            LockActivateButton();
        }

        protected void LockActivateButton(Event e = null)
        {
            _keyProgressionIndicatorUi.LockActivateButton();
        }
        
        protected void UnlockActivateButton(Event e = null)
        {
            // The button unlocks only when the current response has no bonus, free spins or
            // respins, so PopupIsClosed or Decelerate during a feature keep it locked.
            if (!CurrentResponse.IsBonus &&
                CurrentResponse.FreeSpins.Count == 0 &&
                CurrentResponse.ReSpinCount == 0)
                _keyProgressionIndicatorUi.UnlockActivateButton();
        }

        public void Handle(SlotEvents.ProgressiveBonusCompleted message)
        {
            // Stores the converted start response from the bonus result and shows its key
            // progress.
            var startGame = MachineEnvironment.ResponseConverter.Convert<Slots.Common.API.Model.Machine.StartGameResponse, TelmeRia.Core.ReelNetAPI.StartGameResponse>(message.StartGame);
            MachineEnvironment.ResponseWrapper.REStartGameResponse = startGame;
            SetKeysCounter(startGame.SpinResponse);

            // The bonus flag is cleared first because UnlockActivateButton refuses while IsBonus
            // is set.
            CurrentResponse.IsBonus = false;

            UnlockActivateButton();
        }

        public void Handle(SlotEvents.ProgressiveBonusFinished message)
        {
            // No bubble is shown when the returned start game still has a bonus.
            if (message.StartGame.HasBonus)
                return;

            if (IsFirstDenomination())
            {
                var progressiveState = message.StartGame.SpinResponse.GetProgressiveState(_keyIndicatorConfig.KeyProgressiveId);

                // The first list is checked first. Progress found there shows txt2 or txt3 with
                // even odds, progress in the second list shows txt1, and any other progress shows
                // nothing. Below the threshold txt4 is always requested.
                if (_keyIndicatorConfig.FirstKeyProgressionCount.Contains(progressiveState.currentProgress))
                    ShowBubble(IsRandomChance50() ? "txt2" : "txt3", _keyIndicatorConfig.BubbleHideTime);
                else if (_keyIndicatorConfig.SecondKeyProgressionCount.Contains(progressiveState.currentProgress))
                    ShowBubble("txt1", _keyIndicatorConfig.BubbleHideTime);
            }
            else
                ShowBubble("txt4", _keyIndicatorConfig.BubbleHideTime);
        }

        public void Handle(SlotEvents.BonusCanceled message)
        {
            SetKeysCounter(StartGameResponse);
        }
        
        public void Handle(StartFreeSpinsClose message)
        {
            // Below the threshold the activate button is hidden when free spins close their start
            // screen and on recovery, and shown again at End.
            if (!IsFirstDenomination())
                _keyProgressionIndicatorUi.HideActivateButton();
        }

        public void Handle(Recovery e)
        {
            if (!IsFirstDenomination())
                _keyProgressionIndicatorUi.HideActivateButton();
        }
        
        public void Handle(End e)
        {
            if (!IsFirstDenomination())
                _keyProgressionIndicatorUi.ShowActivateButton();
        }

        public void Handle(SlotEvents.PopupIsOpened message)
        {
            LockActivateButton();
        }

        public void Handle(SlotEvents.PopupIsClosed message)
        {
            UnlockActivateButton();
        }

        public void Handle(Decelerate message)
        {
            UnlockActivateButton();
        }

        public void Handle(RespinEvents.Start message)
        {
            _keyProgressionIndicatorUi.HideTooltip();
        }

        public void Handle(RespinEvents.End message)
        {
            _keyProgressionIndicatorUi.ShowTooltip();
        }
        
        private void OnActivateClicked()
        {
            // Ignored during free spins. Otherwise it switches to the denomination bet, whose
            // BetChanged broadcast this component also handles.
            if (MachineEnvironment.SlotState.IsFreespins)
                return;
            
            SetBet(_denominationBetId);
            HideBubble();
        }

        private void OnBubbleCloseClicked()
        {
            HideBubble();
        }

        private void OnBubbleHideTimer()
        {
            HideBubble();
        }

        private void OnIdleTimer()
        {
            // The timer restarts with a new random interval before the checks, so idle cycles
            // continue even when this one is skipped because a bubble is up or free spins run.
            StartIdleTimer();
            
            if (_isBubbleShowing || _isBubbleVisible || MachineEnvironment.SlotState.IsFreespins)
                return;

            if (IsFirstDenomination())
                _keyProgressionIndicatorUi.StartKeyCounterIdle();
            else
                _keyProgressionIndicatorUi.StartCharacterIdle();
        }

        protected void OnTouchPanelUp(Touch touch, Touch touch1)
        {
            HideBubble();
        }

        private bool IsRandomChance50()
        {
            return RandomUtils.Next(2) == 0;
        }

        private void StartBubbleHideTimer(float interval)
        {
            // The timer is reset before it starts, so each bubble gets its own hide time, such as
            // BubbleHideTimeOnStart for the start bubble.
            _bubbleHideTimer.ResetTo(interval);
            _bubbleHideTimer.Start();
        }

        private void StopBubbleHideTimer()
        {
            _bubbleHideTimer.Stop();
        }

        private void StartIdleTimer()
        {
            _keyIdleTimer.Start();

            // Every call picks a fresh interval between IdleMinInterval and IdleMaxInterval for
            // the idle timer.
            _keyIdleTimer.ResetTo(RandomUtils.Next(_keyIndicatorConfig.IdleMinInterval, _keyIndicatorConfig.IdleMaxInterval));
        }

        private void StopBubbleIdleTimer()
        {
            _keyIdleTimer.Stop();
        }

        private void SetBet(int betId)
        {
            MachineEnvironment.BetManager.SetFeatureId(betId);
            // Broadcasts the new bet values so listeners, this component included, react to the
            // switch.
            MachineEnvironment.EventAggregator.SendMessage(new BetChanged(MachineEnvironment.BetManager.FeatureValue, MachineEnvironment.BetManager.TotalFeatureValue, false));
        }

        private bool IsFirstDenomination()
        {
            // For example, with a threshold of 1.0 a feature value of 1.0 counts as first
            // denomination (key counter), while 0.5 does not (character).
            return MachineEnvironment.BetManager.FeatureValue >= _denominationBet;
        }
        
        private void SetKeysCounter(SpinResponse response)
        {
            var progressiveState = response.GetProgressiveState(_keyIndicatorConfig.KeyProgressiveId);
            _keyProgressionIndicatorUi.SetKeysCounterProgress(progressiveState.currentProgress, progressiveState.progressiveSize);
        }

        private void InitKeysIndicator()
        {
            _isFirstDenomination = IsFirstDenomination();
            _keyProgressionIndicatorUi.InitKeysIndicator(_isFirstDenomination);

            StartIdleTimer();
        }

        /// <summary>
        /// The method is async void, so callers do not wait. The flags block reentry while the
        /// appear animation runs, and the hide timer starts only once the bubble has fully
        /// appeared.
        /// </summary>
        private async void ShowBubble(string state, float timeToHide)
        {
            if (_isBubbleVisible || _isBubbleShowing)
                return;
            
            // At or above the threshold the tooltip switches to the character and hides the button
            // while the bubble is up; HideBubble switches it back to the key counter.
            if (IsFirstDenomination())
            {
                _keyProgressionIndicatorUi.ShowCharacter();
                _keyProgressionIndicatorUi.HideActivateButton();
            }
            
            _isBubbleShowing = true;

            await _keyProgressionIndicatorUi.ShowBubbleAsync(state);
            StartBubbleHideTimer(timeToHide);
            
            _isBubbleShowing = false;
            _isBubbleVisible = true;
        }

        private async void HideBubble()
        {
            // Returns when nothing is shown or an animation is running, so a hide requested
            // mid-appear, such as by a touch, is dropped.
            if (!_isBubbleVisible || _isBubbleShowing)
                return;
            
            if (IsFirstDenomination())
                _keyProgressionIndicatorUi.ShowKeyCounter();

            _isBubbleShowing = true;

            await _keyProgressionIndicatorUi.HideBubbleAsync();
            StopBubbleHideTimer();

            _isBubbleShowing = false;
            _isBubbleVisible = false;
        }

        private void ShowBubbleOnStart()
        {
            // The start bubble appears only below the threshold and when the game is not resuming
            // into free spins.
            if (!IsFirstDenomination() && StartGameResponse.FreeSpins.Count == 0)
                ShowBubble("txt0", _keyIndicatorConfig.BubbleHideTimeOnStart);
        }

        private void UpdateKeysIndicator()
        {
            _isFirstDenomination = IsFirstDenomination();

            _keyProgressionIndicatorUi.SwitchTooltip(_isFirstDenomination);
            _keyProgressionIndicatorUi.ShowActivateButton();

            // A threshold crossing also restarts the idle timer with a fresh random interval.
            StartIdleTimer();
        }

        public void Run(Awaiter<bool> awaiter)
        {
            // Called once per spin. It locks the button on bonus responses, then counts only spins
            // below the threshold outside free spins.
            if (CurrentResponse.IsBonus)
                LockActivateButton();
            if (IsFirstDenomination() || CurrentResponse.FreeSpins.Count > 0)
                return;

            _spinCounter++;
            // Because the counter is incremented before the equality check, a
            // SpinCountToShowBubble of 0 or less never triggers the bubble.
            if (!_isBubbleShownAfterSpins && _spinCounter == _keyIndicatorConfig.SpinCountToShowBubble)
            {
                ShowBubble("txt0", _keyIndicatorConfig.BubbleHideTime);
                _isBubbleShownAfterSpins = true;
            }
        }

        public override void Dispose()
        {
            MachineEnvironment.Game.Platform.TouchPanel.Up -= OnTouchPanelUp;

            // The null checks cover disposal before Initialize created the timers.
            if (_bubbleHideTimer != null)
            {
                _bubbleHideTimer.Stop();
                _bubbleHideTimer.Elapsed -= OnBubbleHideTimer;
            }

            if (_keyIdleTimer != null)
            {
                _keyIdleTimer.Stop();
                _keyIdleTimer.Elapsed -= OnIdleTimer;
            }

            _keyProgressionIndicatorUi?.Dispose();
            
            base.Dispose();
        }
    }
}
