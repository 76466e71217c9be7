/*
 * Holds one book page: card prices and prize caps, card messages for two lists, selected card ids
 * and indexes, board game messages, prize details, a locked flag and a pageId. Every list property
 * stays null until it is assigned, so check each one before iterating.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine
{
    public class BookPage
    {
        public List<int> cardPrices { get; set; }
        public List<int> maxBonusPrizes { get; set; }
        public List<FarmCardMessage> farmCardMessages { get; set; }
        public List<FarmCardMessage> farmMarketCardMessages { get; set; }
        public List<int> selectedCardIds { get; set; }
        public List<int> selectedCardIndexes { get; set; }
        public List<BoardGameMessage> boardGameMessage { get; set; }
        public bool locked { get; set; }
        public int pageId { get; set; }
        public List<BookPrizeDetails> prizeDetails { get; set; }
    }
}
