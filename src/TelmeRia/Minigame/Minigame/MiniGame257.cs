/*
 * Hosts a bonus that starts as either a picks game or a wheel game, chosen by `bonusLevel`, and
 * forwards start, restore and response handling to that sub-game. Each sub-game is wired so that
 * `OnStartNextRound` replaces it with a wheel in round 1, and `OnStartFreeSpins` flushes the
 * queue, announces the bonus finish and sets `_endGame`. `OnRoundReady` then ends the minigame.
 * Items picked in round 0 are removed from `_notPickedItemsList`, which supplies random items for
 * idle hints. The top panel is hidden while the bonus runs and shown again on stop.
 */
using System.Collections.Generic;
using System.Linq;
using Slots.Common;
using Slots.Common.Machines;
using Slots.Common.Slot;
using MinigameEngine.Infrastructure.Messaging;
using MinigameEngine.Core.Messaging;
using TelmeRia.Minigame.Minigame.MiniGame231;
using TelmeRia.Shared.Slot.SlotCommon.Slot231;
using Monosyne.Ext;
using TelmeRia.Shared.Slot.SlotCommon.Slot231.Config;
using Slots.Common.API.Model;
using Slots.Common.API.Model.Machine;
using TelmeRia.Slot.Events;
using TelmeRia;
using TopPanelVisible = TelmeRia.Slot.Events.TopPanelEvents.TopPanelVisible;
using BonusFinish = TelmeRia.Slot.SlotCommon.Slot231.Slot231Events.BonusFinish;

namespace TelmeRia.Minigame.Minigame
{
    public class MiniGame257 : MiniGamePluginWithIdleTimer<Slot231BonusResponse, Slot231Config>
    {
        private double _bet;
        private const int PickBonusId = 0;
        private const int WheelBonusId = 1;
        private const int ItemsCount = 26;

        /// <summary>
        /// Replaced when the wheel round begins. Both instances are subscribed through
        /// `SubscribeBonusGame`.
        /// </summary>
        private ISeparatedMiniGame231<Slot231BonusResponse> _currentBonus;
        private bool _endGame = false;
        private List<Slot231BonusPrizeMessage> _prizes;
        /// <summary>
        /// Item indexes 0..25 not yet picked in the first round. Used only for idle hints.
        /// </summary>
        private List<int> _notPickedItemsList;

        public MiniGame257(IGameService gameService, MinigameStartParams startParams, SlotsGame game, int miniGameId = 257)
            : base(miniGameId, gameService, startParams, ItemsCount, game)
        {
            _bet = startParams.Bet.Value;
            _notPickedItemsList = new List<int>(Enumerable.Range(0, ItemsCount));
        }

        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            // The round is paused before the selection reaches the base handler.
            MiniGameEngine.CurrentRound.Pause();

            // Only first-round picks are tracked, and repeated indexes are ignored.
            if (MiniGameEngine.CurrentRoundIndex == 0 && _notPickedItemsList.Contains(e.Index))
            {
                int index = _notPickedItemsList.IndexOf(e.Index);
                _notPickedItemsList.RemoveAt(index);
            }

            base.OnUserSelection(sender, e);
        }

        protected override void CreateCore(Slot231BonusResponse startGameMessage, MinigameEngine.Infrastructure.Configuration.MiniGameConfiguration gameConfig, int initialRoundId = 0)
        {
            base.CreateCore(startGameMessage, gameConfig, initialRoundId);
            // Expects `_currentBonus` to be assigned already by `InitializeStartMessage` or
            // `CreateRestoreMessages`. Otherwise this call has no target.
            _currentBonus.Initialize(startGameMessage, Scene);
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, Slot231BonusResponse response)
        {
            _prizes = ReadPrizeMessages(response);
            _currentBonus = CreateBonus(response);
            _currentBonus.InitializeStartMessage(initMessage, response);
        }

        protected override INextRoundMessage CreateRestoreMessages(Slot231BonusResponse response)
        {
            _prizes = ReadPrizeMessages(response);
            _currentBonus = CreateBonus(response);
            var numberList = response.GetAdditionalValueList<int>("USER_CHOISE_IN_NEW_LEWEL");

            // The stored values are removed as positions, not as item values. Distinct descending
            // order removes higher positions first so lower ones stay valid, e.g. [1,3,3] removes
            // position 3 and then position 1.
            numberList?.Distinct()
                     .OrderByDescending(i => i)
                     .ToList()
                     .ForEach(i =>
                    {
                        _notPickedItemsList.RemoveAt(i);
                    });

            return _currentBonus.CreateRestoreMessages(response);
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(Slot231BonusResponse response, int localSelection)
        {
            return _currentBonus.ConvertResponseToMessage(response, localSelection);
        }

        /// <summary>
        /// A `bonusLevel` equal to `PickBonusId` selects picks and any other level selects the
        /// wheel. Either choice is subscribed before use.
        /// </summary>
        private ISeparatedMiniGame231<Slot231BonusResponse> CreateBonus(Slot231BonusResponse response)
        {
            return SubscribeBonusGame(IsPicksBonus(response)
                ? (ISeparatedMiniGame231<Slot231BonusResponse>)CreatePicksBonus()
                : CreateWheelBonus());
        }

        private List<Slot231BonusPrizeMessage> ReadPrizeMessages(Slot231BonusResponse response)
        {
            // A copy is taken, so the sub-games share this list rather than the response's own
            // collection.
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

        /// <summary>
        /// Called through `OnStartNextRound`. The new wheel is subscribed too, so it can also
        /// trigger free spins, and its start message opens round 1.
        /// </summary>
        private NextRoundMessage CreateSecondRoundStartMessage(Slot231BonusResponse response)
        {
            _currentBonus = SubscribeBonusGame(CreateWheelBonus());
            var initMessage = new RoundMessage(MessageResult.OpenBonus);
            _currentBonus.InitializeStartMessage(initMessage, response);
            return new NextRoundMessage(1, initMessage);
        }

        private ISeparatedMiniGame231<Slot231BonusResponse> SubscribeBonusGame(ISeparatedMiniGame231<Slot231BonusResponse> bonusGame)
        {
            bonusGame.OnStartFreeSpins += OnStartFreeSpins;
            bonusGame.OnStartNextRound += CreateSecondRoundStartMessage;
            return bonusGame;
        }

        public override void Start()
        {
            base.Start();
            EventAggregator.SendMessageAsync<TopPanelVisible>(new TopPanelVisible(false));
        }

        public override void Stop()
        {
            base.Stop();
            EventAggregator.SendMessageAsync<TopPanelVisible>(new TopPanelVisible(true));
        }

        protected override void OnRoundReady(object sender, RoundReadyEventArgs e)
        {
            base.OnRoundReady(sender, e);

            // Set by `OnStartFreeSpins`, so the minigame ends at the first round-ready after free
            // spins are awarded.
            if (_endGame)
            {
                OnMiniGameEnded(this, new GameMessage());
            }
        }

        private void OnStartFreeSpins(int freeSpinsMode, int freeSpinsCount, int currentProgress)
        {
            // Pending messages are discarded before the finish event is sent synchronously.
            StopMessagesQueue(true);
            ClearMessagesQuery();
            EventAggregator.SendMessage(new BonusFinish(freeSpinsMode, freeSpinsCount, currentProgress));
            _endGame = true;
        }

        private bool IsPicksBonus(Slot231BonusResponse response)
        {
            return response.bonusLevel == PickBonusId;
        }

        protected override void ProceedIdleMessage()
        {
            // No hint is sent once every first-round item has been picked or while the engine is
            // busy.
            if (_notPickedItemsList.Count == 0 || MiniGameEngine.IsBusy)
            {
                return;
            }

            var roundMessage = new RoundMessage();
            roundMessage.Result = MessageResult.IdleIn;
            roundMessage.SetValue("IdleId", GetNotPickedItemIndex());
            roundMessage.Picks = this._notSelectedItems.Count;
            MiniGameEngine.ProceedMessage(roundMessage, false);
        }

        private int GetNotPickedItemIndex()
        {
            // Chooses a random position in the remaining list and returns the item index stored
            // there.
            int indexToSend = Monosyne.Ext.Utils.RandomUtils.Next(0, _notPickedItemsList.Count);
            return _notPickedItemsList[indexToSend];
        }
    }
}
