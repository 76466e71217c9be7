using System;
using System.Globalization;
using System.Linq;
using AndroidHost;
using Android.BillingClient.Api;
using Autofac;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Xunit;
using BrivaRix.Tests.Start;
using BrivaRix.Tests.Zalvetia;
using GameServer;
using InAppPurchases.GooglePlay;
using InAppPurchases.GooglePlay.Model;

namespace BrivaRix.Tests.TopPanel
{
    [Collection(nameof(AppContainerTests))]
    public class PurchaseTests
    {
        /// <summary>
        /// From the app's start: the lobby's top panel shows the server's balance; its buy button opens the store, whose
        /// first package the store's account does not pay for (the balance stays, the purchase-failed popup shows), and
        /// then pays for, as the test says: the server credits the package, the panel shows it and the purchase is
        /// consumed.
        /// </summary>
        [Fact]
        public void AnUnpaidBuyLeavesTheBalanceAndAPaidOneIsCreditedAndConsumed()
        {
            var package = Payments.CoinsPackages[0];
            PlayStore.Reset();
            PlayStore.AddProduct(package.Sku, "inapp", (decimal) package.Cost, "USD");
            AppContainerTests.InTheApp((container, device) =>
            {
                var session = container.Resolve<IGameSession>();
                Assert.True(device.RunFrames(() => Lobby.IsShown(device.Activity) && session.CurrentCoins > 0, TimeSpan.FromSeconds(30)));
                var balance = session.CurrentCoins;
                AbstractNode Shown(string id) => device.Activity.Game.Children.OfType<AbstractNode>().LastOrDefault(n => n.Id == id);
                BitmapTextNode Coins() => Shown("TopPanel/sceneLandscape.object").FindById<BitmapTextNode>("CoinsText");
                Assert.Equal(balance.ToString("#,0", CultureInfo.InvariantCulture), Coins().TextRenderer.Text);
                // A popup is tapped once it has come in (its showing takes a quarter of a second).
                AbstractNode Popup(string id)
                {
                    Assert.True(device.RunFrames(() => Shown(id) != null, TimeSpan.FromSeconds(10)));
                    device.RunFrames(() => false, TimeSpan.FromSeconds(0.5));
                    return Shown(id);
                }
                string Buy()
                {
                    device.Tap(Shown("TopPanel/sceneLandscape.object").FindById<ButtonNode>("BuyCoinsBtn"));
                    device.Tap(Popup("BuyCoinsPopup").FindById<ControlNode>("line0").FindById<ButtonNode>("BuyCoinsBtn"));
                    var result = Popup("SupportPopup");
                    var title = result.FindById<BitmapTextNode>("Title").TextRenderer.Text;
                    device.Tap(result.FindById<ButtonNode>("OkBtn"));
                    Assert.True(device.RunFrames(() => Shown("SupportPopup") == null, TimeSpan.FromSeconds(10)));
                    return title;
                }

                Assert.Equal("PURCHASE FAILED", Buy());
                Assert.Equal(balance, session.CurrentCoins);
                device.Tap(Shown("BuyCoinsPopup").FindById<ButtonNode>("CloseBtn"));
                Assert.True(device.RunFrames(() => Shown("BuyCoinsPopup") == null, TimeSpan.FromSeconds(10)));

                PlayStore.PayNextFlow(package.Sku);
                Assert.Equal("PURCHASE SUCCESSFUL", Buy());
                Assert.Null(Shown("BuyCoinsPopup"));
                Assert.Equal(balance + package.Coins, session.CurrentCoins);
                Assert.Equal((balance + package.Coins).ToString("#,0", CultureInfo.InvariantCulture), Coins().TextRenderer.Text);
                var owned = container.Resolve<GooglePlayBillingService>().GetPurchases(ItemType.inapp, false);
                Assert.True(device.RunFrames(() => owned.IsCompleted, TimeSpan.FromSeconds(5)));
                Assert.Empty(owned.Result);
            });
        }
    }
}
