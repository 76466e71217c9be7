/*
 * Turns spin responses and bonus events into lock-it-link and respin start and end messages on the
 * event aggregator. Each Run sends a lock-it-link Start when the feature appears and
 * _isFeatureActive is still false, and sends a respin Start when plain respins have just begun.
 * The feature ends when a BonusFinished arrives for the configured in-game bonus id: the total
 * reward is computed, written into the response and sent in an End. Handling that End publishes a
 * Win and clears the stored bonus win. On game init, a one-time handler restores an active feature
 * or sends a bonus recovery event.
 */
using System;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.EventArgs.ReSpins;
using TelmeRia.Core.Extensions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components.LockItLink.Events;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot190.Events;
using Slots.Common;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot190
{
    class Slot190EventSenderComponent : ListenerSlotComponent,   
        IRunnerComponent,
        IListener<Shared.Slot.Events.SlotEvents.BonusFinished>,
        IListener<Slot.Slot190.Events.Slot190Events.BonusFinished>,
        IListener<LockItLinkEvents.End>,
        IListener<Shared.Slot.Events.SlotEvents.BonusCanceled>
    {
        private readonly string _featureType;
        private readonly int _reelCount;
        private readonly int _lineCount;
        private readonly int _inGameBonusId;
        private readonly int _maxRespinAmount;

        private bool IsFeatureExists
        {
            get
            {
                return CurrentResponse.IsFeatureExists(_featureType);
            }
        }

        private bool IsRespinsOver
        {
            get
            {
                return CurrentResponse.ReSpinCount <= 0;
            }
        }

        private bool IsPreviousHasRespins
        {
            get
            {
                return PreviousResponse != null && PreviousResponse.ReSpinCount > 0;
            }
        }

        private bool _isFeatureActive;
        private bool _isEndCanceled;
        /// <summary>
        /// Holds the minigame win between the Slot190 BonusFinished and the End handler that resets
        /// it to zero.
        /// </summary>
        private double _bonusWinAmount;

        private IEventAggregator _eventAggregator;

        public Slot190EventSenderComponent(string featureType, int maxRespinsAmount, int reelCount, int lineCount, int inGameBonusId = 0)
        {
            _featureType = featureType;
            _maxRespinAmount = maxRespinsAmount;
            _reelCount = reelCount;
            _lineCount = lineCount;
            _inGameBonusId = inGameBonusId;
        }

        public override void Initialize()
        {
            base.Initialize();
            _eventAggregator = MachineEnvironment.EventAggregator;
        }

        public override void Subscribe()
        {
            base.Subscribe();

            GameStateMachine.InitGame.Entered += ConditionalRecovery;

            // OnReSpinsEnd is hooked only when the state machine supports respins; otherwise it
            // never fires.
            var respinsStateMachine = GameStateMachine as IRespinsStateMachine<SpinResponse>;
            if (respinsStateMachine != null)
            {
                respinsStateMachine.EndOfRespins.Entered += OnReSpinsEnd;
            }
        }

        public override void Unsubscribe()
        {
            GameStateMachine.InitGame.Entered -= ConditionalRecovery;

            var respinsStateMachine = GameStateMachine as IRespinsStateMachine<SpinResponse>;
            if (respinsStateMachine != null)
            {
                respinsStateMachine.EndOfRespins.Entered -= OnReSpinsEnd;
            }

            base.Unsubscribe();
        }

        private void OnReSpinsEnd()
        {
            // The respins-ended message carries the max respin amount and zero counts, and is
            // followed by a parameterless respin End message.
            _eventAggregator.SendMessage(new End(new Awaiter(), _maxRespinAmount, 0, 0));
            _eventAggregator.SendMessage<TelmeRia.Slot.Events.RespinEvents.End>();
        }

        private void ConditionalRecovery()
        {
            // Unhooks itself first, so the recovery check runs only on the first entry into
            // InitGame.
            GameStateMachine.InitGame.Entered -= ConditionalRecovery;
            if (IsFeatureExists)
            {
                SendMessage(true);
            }
            // Runs whether or not the feature was restored. It sends only when the feature exists,
            // the response is a bonus and no respins are left.
            ConditionalSendRestoreEvent();
        }

        public void Run(Awaiter<bool> awaiter)
        {
            CheckFeatures(awaiter);
        }

        private void SendMessage(bool value, Awaiter<bool> runAwaiter = null)
        {
            _isFeatureActive = value;

            // The Run awaiter is reused when given, so the caller waits on the Start or End
            // handling; otherwise a fresh one is created. AddRef is applied in both cases before
            // the message goes out.
            var awaiter = runAwaiter ?? new Awaiter();
            awaiter.AddRef();
            if (_isFeatureActive)
            {
                // Start carries the max respins, the current respin count, whether the scatter is
                // the minigame type, and whether the locked positions fill every cell.
                _eventAggregator.SendMessage(new LockItLinkEvents.Start(awaiter, _maxRespinAmount, CurrentResponse.ReSpinCount, CurrentResponse.IsScatterTypeMinigame(), IsMaxStackSize()));
            }
            else
            {
                // Total win is the sum of every lock-it-link item reward plus the stored bonus
                // win. It is cast to long for the response, dropping any fraction, so 12.7 becomes
                // 12, while the End event keeps the double.
                var totalWin = GetReward();
                CurrentResponse.WinAmount = (long)totalWin;
                var endEvent = new LockItLinkEvents.End(awaiter, 0, 0, totalWin, _isEndCanceled);
                // The canceled flag is used by this End and then cleared so it does not carry into
                // the next feature.
                _isEndCanceled = false;
                _eventAggregator.SendMessage(endEvent);
            }
        }

        private void CheckFeatures(Awaiter<bool> awaiter)
        {
            ConditionalSendRespinFeatureEvent(awaiter);
            ConditionalSendRespinsStartEvent();
        }

        private double GetReward()
        {
            return (from i in CurrentResponse.GetLockItLink() select i.reward).Sum() + _bonusWinAmount;
        }

        private void ConditionalSendRespinFeatureEvent(Awaiter<bool> runAwaiter = null)
        {
            // The _isFeatureActive guard keeps Start from being resent on later spins while the
            // feature is still in the response.
            if (IsFeatureExists && !_isFeatureActive)
            {
                SendMessage(true, runAwaiter);
            }
        }

        private void ConditionalSendRespinsStartEvent()
        {
            // Sent only on the transition into plain respins: the previous response had none, the
            // current one has some, and the lock-it-link feature is absent.
            if (!IsPreviousHasRespins && !IsRespinsOver && !IsFeatureExists)
            {
                _eventAggregator.SendMessage(new Start(new Awaiter(), 0, 0));
            }
        }

        private void ConditionalSendRestoreEvent()
        {
            if (IsFeatureExists && CurrentResponse.IsBonus && IsRespinsOver)
            {
                var awaiter = new Awaiter();
                awaiter.AddRef();
                _eventAggregator.SendMessage(new LockItLinkEvents.BonusRecovery(awaiter));
            }
        }

        private bool IsMaxStackSize()
        {
            // True when the position counts of all items add up to exactly reels times lines, for
            // example 15 for 5 by 3.
            return CurrentResponse.GetLockItLink().Sum(i => i.positions.Count) == _reelCount * _lineCount;
        }

        public void Handle(Shared.Slot.Events.SlotEvents.BonusFinished message)
        {
            // Ignored unless the feature is active and the bonus id matches the configured in-game
            // id, so this ends the feature at most once per Start.
            if (_isFeatureActive && message.BonusId == _inGameBonusId)
            {
                SendMessage(false);
            }
        }

        public void Handle(Slot.Slot190.Events.Slot190Events.BonusFinished message)
        {
            // Stores the minigame win, then forwards a shared BonusFinished built with its
            // parameterless constructor. That forwarded event ends the feature only if its BonusId
            // equals _inGameBonusId.
            _bonusWinAmount = message.WinAmount;
            Handle(new SlotEvents.BonusFinished());

            FeatureMessage featureMessage;
            // Afterwards STACKED_ICONS is removed from the current response, so later checks of
            // this response no longer find it.
            if (CurrentResponse.TryGetFeature("STACKED_ICONS", out featureMessage))
            {
                CurrentResponse.Features.Remove(featureMessage);
            }
        }

        public void Handle(LockItLinkEvents.End message)
        {
            // The win is truncated toward zero before conversion, so 12.9 becomes 12. The stored
            // bonus win is then reset for the next feature.
            var winAmountTrunc = Convert.ToInt64(Math.Truncate(message.WinAmount));
            _eventAggregator.SendMessage(new SlotEvents.Win(winAmountTrunc, 0.0));
            _bonusWinAmount = 0;
        }

        public void Handle(Shared.Slot.Events.SlotEvents.BonusCanceled message)
        {
            // Set to true only for the in-game bonus, and any other canceled bonus resets it to
            // false. The next End reads and clears it.
            _isEndCanceled = message.BonusId == _inGameBonusId;
        }
    }
}
