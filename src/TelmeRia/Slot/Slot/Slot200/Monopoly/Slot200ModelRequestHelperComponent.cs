/*
 * Holds the board game state read from server responses: the field list from the first book page,
 * whether a step is available, and the zero-based current position, refreshed on Initialize and on
 * every start game response. A roll goes through DiceWinValue, which stores the collect response
 * and target field and returns the step count. SetCurrentPosAfterDrop then commits the move and
 * picks the won field.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.BoardGame;
using TelmeRia.Slot.SlotMarket;
using Slots.Common.API.Model.Machine;
using XLog;
using StartGameResponse = TelmeRia.Core.ReelNetAPI.StartGameResponse;

namespace TelmeRia.Slot.Slot.Slot200.Monopoly
{
    public class Slot200ModelRequestHelperComponent : BaseSlotMarketRequestHelperComponent, TelmeRia.Slot.BoardGame.IBoardGameCollectStatusProvider
    {
        private const int MaxPos = 15;

        public List<BoardGameMessage> FieldList { get; private set; }
        public bool AvaliableStep { get; private set; }

        public int CurrentPos { get; private set; }

        public BoardGameMessage CurrentWin { get; private set; }

        private static readonly Logger Log =
            LogManager.Default.GetLogger(nameof(Slot200ModelRequestHelperComponent));

        private int _newPos;

        public CollectResponse LastCollectResponse { get; protected set; }

        public bool IsCollected => !AvaliableStep;

        public Slot200ModelRequestHelperComponent() : base(Log)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            
            SetResponseResult(LastStartGame.SpinResponse);
        }

        public override bool IsEnoughGemsToBuyCard(int gemsCount)
        {
            return false;
        }

        protected override void OnStartGameReceived(StartGameResponse startGame)
        {
            SetResponseResult(startGame.SpinResponse);
        }

        private void SetResponseResult(SpinResponse response)
        {
            BookItem book = response.GetBookFeature();
            FieldList = book.pages[0].boardGameMessage;

            MonopolyItem monopolyItem = response.GetMonopolyFeature();
            AvaliableStep = monopolyItem.availableStep;
            // Server positions are one-based and are stored zero-based, e.g. position 1 becomes
            // index 0.
            CurrentPos = monopolyItem.currentPosition - 1;
        }

        public int DiceWinValue(FarmCollectResponse result)
        {
            LastCollectResponse = result;
            _newPos = result.CardMessage.CardId - 1;

            // Indices 0 to MaxPos form a ring: from index 14 to index 2 gives 15 - 14 + 2 + 1 = 3
            // steps, from 3 to 6 gives 3 steps, and landing on the same index keeps the default of
            // 1.
            int diceValue = 1;
            if (_newPos > CurrentPos)
            {
                diceValue = _newPos - CurrentPos;
            }
            else if (_newPos < CurrentPos)
            {
                diceValue = MaxPos - CurrentPos + _newPos + 1;
            }

            return diceValue;
        }

        /// <summary>
        /// Uses the target index set by the last DiceWinValue call, so it must come after it.
        /// </summary>
        public void SetCurrentPosAfterDrop()
        {
            CurrentWin = FieldList[_newPos];
            CurrentPos = _newPos;
        }
    }
}
