using System;
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using TelmeRia.Minigame.MiniGamePluginV3;

namespace TelmeRia.Minigame
{
    /// <summary>
    /// A pick mini-game whose items not picked yet play an idle animation when the player waits: after a random
    /// time between IdleAnimationMinInterval and IdleAnimationMaxInterval milliseconds, one of them (taken at
    /// random from _notSelectedItems) plays one of IdleAnimationsIds. A pick starts the wait again; StopTimer ends
    /// the animations (the last pick). Subclasses keep _notSelectedItems as they pick.
    /// </summary>
    public abstract class MiniGamePluginWithIdleTimer<TBonusResponse> : MiniGamePluginV3<TBonusResponse>
        where TBonusResponse : BonusLevelResponse
    {
        private const string IdleItemKey = "idleId";
        private const string IdleAnimationKey = "idleAnimatioId";

        private readonly Random _random = new Random();

        private GameTimer _idleTimer;

        /// <summary>
        /// The items still to pick, starting as every index 0 .. itemsCount - 1.
        /// </summary>
        protected readonly List<int> _notSelectedItems;

        protected MiniGamePluginWithIdleTimer(int subGameId, IGameService gameService, MinigameStartParams startParams, int itemsCount, SlotsGame game)
            : base(subGameId, gameService, startParams, game)
        {
            _notSelectedItems = Enumerable.Range(0, itemsCount).ToList();
        }

        protected virtual int IdleAnimationMinInterval => 5000;

        protected virtual int IdleAnimationMaxInterval => 7000;

        protected virtual string[] IdleAnimationsIds()
        {
            return new[] { "jump", "wiggle" };
        }

        public override void CreateLoadingScreen()
        {
            base.CreateLoadingScreen();
            CreateIdleTimer(SlotsGame);
        }

        /// <summary>
        /// The wait runs on the game's frames; idle messages start once the engine is made.
        /// </summary>
        protected void CreateIdleTimer(Game game)
        {
            _idleTimer = new GameTimer(NextIdleInterval(), game.FramePulse, GameTimer.TimerMode.Once);
            _idleTimer.Elapsed += OnIdleTimerElapsed;
        }

        protected void StopTimer()
        {
            if (_idleTimer != null)
            {
                _idleTimer.Elapsed -= OnIdleTimerElapsed;
                _idleTimer.Stop();
                _idleTimer = null;
            }
        }

        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            _idleTimer?.ResetTo(NextIdleInterval());
            base.OnUserSelection(sender, e);
        }

        protected virtual void RunIdleAnimation()
        {
            ProceedIdleMessage();
        }

        /// <summary>
        /// Nothing plays while the engine is busy with a round or when no item is left.
        /// </summary>
        protected virtual void ProceedIdleMessage()
        {
            var animations = IdleAnimationsIds();
            if (_notSelectedItems.Count == 0 || animations.Length == 0 || MiniGameEngine.IsBusy)
            {
                return;
            }
            var idleMessage = new RoundMessage(MessageResult.EventHappen);
            idleMessage.SetValue(IdleItemKey, _notSelectedItems[_random.Next(_notSelectedItems.Count)]);
            idleMessage.SetValue(IdleAnimationKey, animations[_random.Next(animations.Length)]);
            MiniGameEngine.ProceedMessage(idleMessage);
        }

        public override void Stop()
        {
            StopTimer();
            base.Stop();
        }

        public override void Dispose()
        {
            StopTimer();
            base.Dispose();
        }

        private void OnIdleTimerElapsed()
        {
            if (MiniGameEngine != null)
            {
                RunIdleAnimation();
            }
            _idleTimer?.ResetTo(NextIdleInterval());
        }

        private int NextIdleInterval()
        {
            return _random.Next(IdleAnimationMinInterval, IdleAnimationMaxInterval + 1);
        }
    }
}
