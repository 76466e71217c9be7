/*
 * Builds a Slot163CardInfo on a button with the child ids it looks up, and checks click reporting,
 * touchability save and restore, unsubscribing, and the price label.
 */
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using TelmeRia.Slot.Slot.Slot163.MonsterBook;
using Xunit;

namespace BrivaRix.Tests.Jackpot
{
    public class SlotStoreItemTests
    {
        [Fact]
        public void ACardReportsItsClicksWhileTouchableAndShowsItsPrice()
        {
            var game = new Game();
            var root = new ButtonNode(game) {Id = "card"};
            // The price text is expected to land in the child with id card_gem_txt, which the last
            // assert reads.
            var price = new BitmapTextNode(game) {Id = "card_gem_txt"};
            root.Add(price);
            root.Add(new ControlNode(game) {Id = "card_side"});
            root.Add(new ContainerNode(game) {Id = "card_bounds"});
            var card = new Slot163CardInfo(4);
            card.InitComponent(root);
            Slot163CardInfo clicked = null;
            card.SubscribeItemClickAction(card, c => clicked = c);

            card.SetPriceText("1,200");
            // The state is saved before touchability is turned off, so the restore below must
            // bring clicks back.
            card.SaveTouchableState();
            card.SetItemTouchable(false);
            root.DoClick();
            // While the card is not touchable, a click must not reach the subscriber.
            Assert.Null(clicked);

            // Restoring returns the card to the saved touchable state, so the next click is
            // reported with the card itself.
            card.RestoreTouchableState();
            root.DoClick();
            Assert.Same(card, clicked);
            Assert.Equal("1,200", price.TextRenderer.Text);

            clicked = null;
            // After unsubscribing, a click must not reach the old handler.
            card.UnsubscribeItemClickAction();
            root.DoClick();
            Assert.Null(clicked);
        }
    }
}
