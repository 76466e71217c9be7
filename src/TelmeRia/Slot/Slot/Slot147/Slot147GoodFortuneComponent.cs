/*
 * Puts a good-fortune animation in front of the normal animation on five transitions into the Stop
 * state. When such a transition builds its animation, the current and previous stop responses are
 * checked. A random roll must pass, and then at least one trigger must hold: free spins or respins
 * just starting, a win above the bet multiple, a bonus, a big or mega win, or a jackpot. On
 * success the sequence sends a start message, plays the 'show' and 'default' clips, sends an end
 * message, then plays the transition's own animation. The trigger checks are virtual so a subclass
 * can change them.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.ReelsEvents;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using System;

namespace TelmeRia.Slot.Slot.Slot147
{
    internal class Slot147GoodFortuneComponent : SlotComponent
    {
        /// <summary>
        /// Chance in percent, compared against a draw from 0 to 99.
        /// </summary>
        private readonly int _probability;
        protected readonly int _minimalWinMultiplier;

        private ActionActivator _actionActivator;

        private AbstractIntervalAction _featureStartAction;
        private AbstractIntervalAction _featureEndAction;

        private GameComponent _goodFortuneAnimation;

        private readonly Random _random = new Random();

        public Slot147GoodFortuneComponent(int probability, int minimalWinMultiplier)
        {
            _probability = probability;
            _minimalWinMultiplier = minimalWinMultiplier;
        }

        public override void Initialize()
        {
            base.Initialize();
            
            _actionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse);
            _goodFortuneAnimation = MachineEnvironment.SlotScene.FindById("good_fortune_animation");

            // These two actions are created once and reused in every sequence built later.
            _featureStartAction = new FuncIntervalAction(() => OnFeatureStart(), true);
            _featureEndAction = new FuncIntervalAction(() => OnFeatureEnd(), true);

            AddAnimationOnTransition(GameStateMachine.MakeRequestToStopRegularSpin);
            AddAnimationOnTransition(GameStateMachine.MakeRequestToStopBeginFreeSpin);
            AddAnimationOnTransition(GameStateMachine.MakeRequestToStopBonus);
            AddAnimationOnTransition(GameStateMachine.MakeRequestToStopFreeSpin);
            AddAnimationOnTransition(GameStateMachine.MakeRequestToStopScatter);

            MachineEnvironment.GameScene.ActiveChanged += OnActiveChanged;
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.GameScene.ActiveChanged -= OnActiveChanged;

            base.Unsubscribe();
        }

        private void OnActiveChanged(GameComponent pulser)
        {
            _actionActivator.Pause = !pulser.Active;
        }

        private void OnFeatureStart()
        {
            // PopupIsOpened is sent synchronously while GoodFortuneStart is queued asynchronously;
            // the floating text component listens for GoodFortuneStart.
            MachineEnvironment.EventAggregator.SendMessage<PopupIsOpened>();
            MachineEnvironment.EventAggregator.SendMessageAsync<Slot147Events.GoodFortuneStart>();
        }

        private void OnFeatureEnd()
        {
            // Decelerate is sent synchronously before GoodFortuneEnd is queued.
            MachineEnvironment.EventAggregator.SendMessage<Decelerate>();
            MachineEnvironment.EventAggregator.SendMessageAsync<Slot147Events.GoodFortuneEnd>();
        }

        private AbstractIntervalAction CreateAnimationActions(SpinResponse current, SpinResponse previous, AbstractIntervalAction baseAnimation)
        {
            // Without a trigger the transition keeps its own animation unchanged.
            if (!IsStartGoodFortuneAnimation(current, previous))
            {
                return baseAnimation;
            }

            return new SequenceInterval(
                _featureStartAction,
                _goodFortuneAnimation.GetAnimation("show"),
                _goodFortuneAnimation.GetAnimation("default"),
                _featureEndAction,
                baseAnimation);
        }

        protected virtual bool IsStartByProbability()
        {
            // Next(0, 100) yields 0 to 99, so a probability of 30 passes on 30 of the 100 values.
            // A value of 0 or less never passes, and 100 or more always does.
            return(_random.Next(0, 100) < _probability);
        }

        protected virtual bool IsStartByFreeSpins(SpinResponse current, SpinResponse previous)
        {
            // True only on the first response with free spins, when the previous response had
            // none.
            return current.FreeSpins.Count > 0 && previous.FreeSpins.Count == 0;
        }

        protected virtual bool IsStartByReSpins(SpinResponse current, SpinResponse previous)
        {
            // Same rule for respins: the count must go from 0 in the previous response to above 0
            // in the current one.
            return current.ReSpinCount > 0 && previous.ReSpinCount == 0;
        }

        protected virtual bool IsStartByWinAmount(SpinResponse current)
        {
            // The comparison is strict. With a total bet of 2 and a multiplier of 10 the win must
            // exceed 20, so a win of exactly 20 does not trigger.
            return current.WinAmount > current.GetTotalBet() * _minimalWinMultiplier;
        }

        protected virtual bool IsStartByBonusGame(SpinResponse current)
        {
            return current.IsBonus;
        }

        protected virtual bool IsStartByBigMegaWin(SpinResponse current)
        {
            return ExtraWinHelper.IsBigWinOrMegaWin(current.WinType);
        }

        protected virtual bool IsStartByJackpot(SpinResponse current)
        {
            return Slot147Helper.IsJackpotReceived(current);
        }

        protected virtual bool IsStartGoodFortuneAnimation(SpinResponse current, SpinResponse previous)
        {
            // The roll comes first, so a random number is drawn on every check even when no
            // trigger holds, and a failed roll skips all the triggers.
            if (!IsStartByProbability())
            {
                return false;
            }

            if (IsStartByFreeSpins(current, previous))
            {
                return true;
            }

            if (IsStartByReSpins(current, previous))
            {
                return true;
            }

            if (IsStartByWinAmount(current))
            {
                return true;
            }

            if (IsStartByBonusGame(current))
            {
                return true;
            }

            if (IsStartByBigMegaWin(current))
            {
                return true;
            }

            if (IsStartByJackpot(current))
            {
                return true;
            }

            return false;
        }

        protected void AddAnimationOnTransition(ITransition transition)
        {
            // The transition's existing action is read once, at registration. A transition without
            // one gets a zero-length action.
            var baseAnimation = transition.TransitionAction ?? new EmptyIntervalAction(0f);
            // The factory reads the Stop state's responses when it is invoked, so the decision
            // reflects the spin at that moment, not the state at Initialize.
            transition.SetLazyAnimation(() => CreateAnimationActions(GameStateMachine.Stop.CurrentResponse, GameStateMachine.Stop.PreviousResponse, baseAnimation));
        }
    }
}
