/*
 * Hosts the bonus minigame and passes each step to one of two sub-games, a picks board or a
 * two-wheel spin. The sub-game is chosen from the response's bonus level, where 0 means picks.
 * Both the start path and the restore path first copy the prize list from the response, then build
 * the sub-game with that list and subscribe to its events. When the picks sub-game raises its
 * next-round event, the host swaps in a wheel sub-game. When either sub-game raises its free-spins
 * event, the host clears its message queue, sends BonusFinish and ends the minigame at the next
 * ready round; the top panel is hidden while it runs.
 */
using System.Collections.Generic;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Shared.Slot.SlotCommon.Slot231.Config;
using TelmeRia.Slot.Events.TopPanelEvents;
using TelmeRia.Slot.SlotCommon.Slot231;
using static TelmeRia.Slot.SlotCommon.Slot231.Slot231Events;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Configuration;
using MinigameEngine.Infrastructure.Interface;
using MinigameEngine.Infrastructure.Messaging;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Minigame.Minigame.MiniGame231
{
    public class MiniGame231 : MiniGamePluginV3<Slot231BonusResponse, Slot231Config>
    {
        private double _bet;
        private const int PickBonusId = 0;
        private const int WheelBonusId = 1;
        private ISeparatedMiniGame231<Slot231BonusResponse> _currentBonus;
        private bool _endGame;
        private List<Slot231BonusPrizeMessage> _prizes;

        public MiniGame231(IGameService gameService, MinigameStartParams startParams, SlotsGame game, int miniGameId = 231)
            : base(miniGameId, gameService, startParams, game)
        {
            // The bet is read once here and passed to each sub-game built later.
            _bet = startParams.Bet.Value;
        }

        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            MiniGameEngine.CurrentRound.Pause();
            base.OnUserSelection(sender, e);
        }

        protected override void CreateCore(Slot231BonusResponse startGameMessage, MiniGameConfiguration gameConfig, int initialRoundId = 0)
        {
            base.CreateCore(startGameMessage, gameConfig, initialRoundId);
            // Relies on _currentBonus having been set by InitializeStartMessage or
            // CreateRestoreMessages before this point, since it is dereferenced without a check.
            _currentBonus.Initialize(startGameMessage, Scene);
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, Slot231BonusResponse response)
        {
            // Prizes must be read before CreateBonus, because both sub-game constructors take
            // _prizes.
            _prizes = ReadPrizeMessages(response);
            _currentBonus = CreateBonus(response);
            _currentBonus.InitializeStartMessage(initMessage, response);
        }

        protected override INextRoundMessage CreateRestoreMessages(Slot231BonusResponse response)
        {
            _prizes = ReadPrizeMessages(response);
            _currentBonus = CreateBonus(response);
            // Restore builds the sub-game from the response's bonus level, so a session saved on
            // the wheel level gets the wheel sub-game directly, without passing through picks.
            return _currentBonus.CreateRestoreMessages(response);
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(Slot231BonusResponse response, int localSelection)
        {
            // Each response goes to whichever sub-game is current, which
            // CreateSecondRoundStartMessage may have replaced.
            return _currentBonus.ConvertResponseToMessage(response, localSelection);
        }

        private ISeparatedMiniGame231<Slot231BonusResponse> CreateBonus(Slot231BonusResponse response)
        {
            return SubscribeBonusGame(IsPicksBonus(response) ? CreatePicksBonus() : CreateWheelBonus());
        }

        private List<Slot231BonusPrizeMessage> ReadPrizeMessages(Slot231BonusResponse response)
        {
            // Copies the response's list into a new list before the sub-games receive it.
            return new List<Slot231BonusPrizeMessage>(response.bonusPrizeMessages);
        }

        private ISeparatedMiniGame231<Slot231BonusResponse> CreatePicksBonus()
        {
            return new MiniGame231Picks(_bet, MiniGameEngine, RestoreMessages, ResourceManager, _prizes);
        }

        private ISeparatedMiniGame231<Slot231BonusResponse> CreateWheelBonus()
        {
            return new MiniGame231Wheel(_bet, CustomConfig, MiniGameEngine, RestoreMessages, ResourceManager, _prizes);
        }

        private NextRoundMessage CreateSecondRoundStartMessage(Slot231BonusResponse response)
        {
            // Handler for the next-round event: replaces the current sub-game with a new wheel
            // subscribed the same way, so later responses are converted by the wheel.
            _currentBonus = SubscribeBonusGame(CreateWheelBonus());

            var startMessage = new RoundMessage(MessageResult.Custom);
            _currentBonus.InitializeStartMessage(startMessage, response);

            // Round id 1 is the same id the wheel uses in its own restore message.
            return new NextRoundMessage(WheelBonusId, startMessage);
        }

        private ISeparatedMiniGame231<Slot231BonusResponse> SubscribeBonusGame(ISeparatedMiniGame231<Slot231BonusResponse> bonusGame)
        {
            // Both events are wired on every sub-game this class builds, so either kind can end
            // the bonus or request the next round.
            bonusGame.OnStartFreeSpins += OnStartFreeSpins;
            bonusGame.OnStartNextRound += CreateSecondRoundStartMessage;

            return bonusGame;
        }

        public override void Start()
        {
            base.Start();
            EventAggregator.SendMessageAsync(new TopPanelVisible(false));
        }

        public override void Stop()
        {        
            base.Stop();
            EventAggregator.SendMessageAsync(new TopPanelVisible(true));
        }

        protected override void OnRoundReady(object sender, RoundReadyEventArgs e)
        {
            base.OnRoundReady(sender, e);
            // _endGame is set only by OnStartFreeSpins, and the check runs after the base handler
            // so that round is processed before the minigame ends.
            if (_endGame)
            {
                OnMiniGameEnded(this, new GameMessage());
            }
        }

        private void OnStartFreeSpins(int freeSpinsMode, int freeSpinsCount, int currentProgress)
        {
            // The queue is stopped and cleared before BonusFinish is sent with the mode, count and
            // progress from the sub-game.
            StopMessagesQueue(true);
            ClearMessagesQuery();
            EventAggregator.SendMessage(new BonusFinish(freeSpinsMode, freeSpinsCount, currentProgress));
            // Ending is deferred to OnRoundReady rather than done here.
            _endGame = true;
        }

        private bool IsPicksBonus(Slot231BonusResponse response)
        {
            // Any level other than 0 builds the wheel, not only level 1.
            return response.bonusLevel == PickBonusId;
        }

    }
}
