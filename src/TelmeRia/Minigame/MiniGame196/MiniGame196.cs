/*
 * Runs a minigame with two bonus variants and hands all message building to whichever variant is
 * active in _currentBonus. The variant is picked by comparing BonusId with FirstBonusId: the wheel
 * bonus when they are equal, the second bonus otherwise. The engine hooks for start, restore,
 * response conversion, finish and idle animation all forward to _currentBonus, so
 * InitializeStartMessage, CreateRestoreMessages or OnStartSecondBonus must assign it before the
 * other hooks run. OnStartSecondBonus switches to the second bonus mid-game, and OnBonusEnded
 * shuts down the timer and message queue and reports completion.
 */
using TelmeRia.Slot.SlotCommon.Slot196;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Configuration;
using MinigameEngine.Infrastructure.Interface;
using MinigameEngine.Infrastructure.Messaging;
using Slots.Common;
using Slots.Common.Machines;
using Slots.Common.Slot;
using System.Collections.Generic;

namespace TelmeRia.Minigame.MiniGame196
{
    public partial class MiniGame196 : MiniGamePluginWithIdleTimer<MiniGame196BonusLevelResponse, Slot196Config>
    {
        /// <summary>
        /// Active bonus variant. It is null until InitializeStartMessage, CreateRestoreMessages or
        /// OnStartSecondBonus assigns it, and the forwarding overrides below dereference it without
        /// a check.
        /// </summary>
        private ISeparatedMiniGame<MiniGame196BonusLevelResponse> _currentBonus;

        /// <summary>
        /// BonusId value that selects the wheel bonus.
        /// </summary>
        private const int FirstBonusId = 0;
        /// <summary>
        /// Bonus id requested from the server when switching to the second bonus.
        /// </summary>
        private const int SecondBonusId = 13;

        /// <summary>
        /// Engine round indexes for the two variants, used by CreateCore and by the
        /// NextRoundMessage in OnStartSecondBonus.
        /// </summary>
        private const int FirstBonusRoundIndex = 0;
        private const int SecondBonusRoundIndex = 1;

        private const int FirstBonusCoinsFinishPopupIndex = 2;
        private const int FirstBonusJackpotFinishPopupIndex = 3;
        private const int SecondBonusFinishPopupIndex = 4;

        /// <summary>
        /// Passed to the base constructor as the item count.
        /// </summary>
        private const int SecondBonusItemsCount = 24;

        private double Bet { get; }

        /// <summary>
        /// Reads BonusId on every access, so it follows any change to BonusId.
        /// </summary>
        private bool IsWheelBonus => BonusId == FirstBonusId;

        /// <summary>
        /// Both idle interval bounds come from the Wheels section of the config, whichever variant
        /// is active.
        /// </summary>
        protected override int IdleAnimationMinInterval
        {
            get { return CustomConfig.Wheels.IdleAnimationMinInterval; }
        }

        protected override int IdleAnimationMaxInterval
        {
            get { return CustomConfig.Wheels.IdleAnimationMaxInterval; }
        }

        public MiniGame196(IGameService gameService
                         , MinigameStartParams startParams
                         , SlotsGame game
                         , int miniGameId = 196)
            : base(miniGameId, gameService, startParams, SecondBonusItemsCount, game)
        {
            Bet = startParams.Bet.Value;
        }

        private ISeparatedMiniGame<MiniGame196BonusLevelResponse> CreateBonus()
        {
            // For example, BonusId 0 gives the first bonus, and 13 or any other non-zero id gives
            // the second.
            return IsWheelBonus ? CreateFirstBonus() : CreateSecondBonus();
        }

        protected override void CreateCore(MiniGame196BonusLevelResponse startGameMessage, MiniGameConfiguration gameConfig, int initialRoundId = 0)
        {
            // The caller's initialRoundId is ignored and replaced by 0 for the wheel bonus or 1
            // otherwise.
            base.CreateCore(startGameMessage, gameConfig, IsWheelBonus ? FirstBonusRoundIndex : SecondBonusRoundIndex);
        }

        /// <summary>
        /// Fetches start data for id 13 and replaces _currentBonus with a fresh second bonus before
        /// the message reaches the engine, so later responses are converted by the second bonus.
        /// The init message starts empty and is filled by that variant.
        /// </summary>
        private async void OnStartSecondBonus()
        {
            var initMesage = new RoundMessage(MessageResult.Initialization);
            var startGameMessage = await GetStartBonusAsync(SecondBonusId);
            _currentBonus = CreateSecondBonus();
            _currentBonus.InitializeStartMessage(initMesage, startGameMessage);
            var message = new NextRoundMessage(SecondBonusRoundIndex, initMesage);
            MiniGameEngine.ProceedMessage(message);
        }

        /// <summary>
        /// Steps run in order: stop the idle timer, stop the message queue, clear queued messages,
        /// then send the progressive-completed event.
        /// </summary>
        private void OnBonusEnded()
        {
            StopTimer();
            StopMessagesQueue(true);
            ClearMessagesQuery();
            SendProgressiveCompletedEvent();
        }

        protected override void RunIdleAnimation()
        {
            // The base idle animation runs only when the active variant reports support for it.
            if (_currentBonus.IsIdleAnimationSupported)
            {
                base.RunIdleAnimation();
            }
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage,
            MiniGame196BonusLevelResponse response)
        {
            // Each start builds a new variant and drops any previous one.
            _currentBonus = CreateBonus();
            _currentBonus.InitializeStartMessage(initMessage, response);
        }

        protected override INextRoundMessage CreateRestoreMessages(MiniGame196BonusLevelResponse restore)
        {
            // Restore also builds a new variant, chosen by IsWheelBonus, before asking it for
            // restore messages.
            _currentBonus = CreateBonus();
            return _currentBonus.CreateRestoreMessages(restore);
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(
            MiniGame196BonusLevelResponse response, int localSelection)
        {
            return _currentBonus.ConvertResponseToMessage(response, localSelection);
        }

        protected override IRoundMessage GetFinishMessage(MiniGame196BonusLevelResponse response, string formula = null)
        {
            return _currentBonus.GetFinishMessage(response, formula);
        }
    }
}
