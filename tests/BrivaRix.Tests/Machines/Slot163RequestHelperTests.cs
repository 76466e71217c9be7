/*
 * Feeds Slot163RequestHelperComponent a start response whose BOOK_FEATURE carries a book on page
 * 1, and checks that its answers come from that page and not the blank page before it. The page
 * has card prices 10, 20 and 40, with card 0 already selected. With those prices, 15 gems are not
 * enough but 20 are, so the cheapest unselected card sets the bar. GetMaxChestPrize(1) returns
 * 500, the entry at index 1 of maxBonusPrizes.
 */
using System.Collections.Generic;
using System.Threading;
using BrivaRix.Tests.Popups;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot163;
using Xunit;
using StartGameResponse = TelmeRia.Core.ReelNetAPI.StartGameResponse;

#pragma warning disable CS0618 // LoadContext and MachineEnvironment are obsolete in the parts, and still what they run on.

namespace BrivaRix.Tests.Machines
{
    public class Slot163RequestHelperTests
    {
        [Fact]
        public void ThePageInPlayDecidesWhatTheGemsBuyAndTheChestPrizes()
        {
            var page = new BookPage
            {
                pageId = 1, cardPrices = new List<int> { 10, 20, 40 }, selectedCardIndexes = new List<int> { 0 },
                maxBonusPrizes = new List<int> { 100, 500 }
            };
            // The filled page is both at list position 1 and pageId 1, matching currentPage 1.
            var book = new BookItem { currentPage = 1, pages = new List<BookPage> { new BookPage(), page } };
            var wrapper = new ResponseWrapper(false)
            {
                REStartGameResponse = new StartGameResponse
                {
                    SpinResponse = new SpinResponse
                    {
                        Features = new List<FeatureMessage> { new FeatureMessage { TriggerType = "BOOK_FEATURE", Values = new List<object> { book } } }
                    }
                }
            };
            var stage = new PopupStage();
            var context = new LoadContext(null, null, new BaseReelsGame(null), new DefaultGraphicsSlotParams(), wrapper,
                stage.Game, null, null, null, null, null, null, null, null, null, null, null, new CancellationTokenSource(), new EventAggregator(), null);
            var helper = new Slot163RequestHelperComponent();
            helper.SetGameEnvironment(new MachineEnvironment(context, null, null, null, null, null, null, null));
            // Initialize runs after SetGameEnvironment, so the book is read from the start
            // response held by the context.
            helper.Initialize();

            Assert.False(helper.IsEnoughGemsToBuyCard(15)); // the 10-gem card is open already
            Assert.True(helper.IsEnoughGemsToBuyCard(20));
            Assert.Equal(500, helper.GetMaxChestPrize(1));
        }
    }
}
