/*
 * Checks that the paytable popup with dynamic assets gives each page of the machine's paytable
 * scene its own page item. The factory subclass adds two page sprites to the promo scene whenever
 * that scene loads. Once the popup is shown, the test walks up from each sprite to its enclosing
 * page item and expects two distinct items. Closing the popup must then complete the controller.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Platform.Android;
using Monosyne.Scene.V3;
using Slots.Common;
using TelmeRia.Shared;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.SlotGame.Paytable;
using Xunit;

namespace BrivaRix.Tests.Popups
{
    public class PaytableWithDynamicAssetsTests
    {
        /// <summary>A machine whose paytable scene holds two page sprites.</summary>
        private sealed class MachineFactory : SlotUiControlFactory
        {
            /// <summary>
            /// Kept on the factory so that, after the popup has placed them, the test can find
            /// where each sprite ended up.
            /// </summary>
            public readonly SpriteNode[] Pages;

            /// <summary>
            /// Two sprites, so the test can tell one item per page apart from a single item shared
            /// by both.
            /// </summary>
            public MachineFactory(Game game) : base(game) => Pages = new[] {new SpriteNode(game), new SpriteNode(game)};

            protected override AbstractNode LoadScene(string path, Type rootType)
            {
                var root = base.LoadScene(path, rootType);
                // Only the promo scene gets the extra sprites; every other scene loads exactly as
                // the base factory returns it.
                if (path == "slot/popups/paytable/promo.object")
                    foreach (var page in Pages) root.AddChild(page);
                return root;
            }
        }

        /// <summary>
        /// Walks up the parent chain until it reaches a page item. If there is none, the loop ends
        /// on null and the cast passes null through, which the NotNull assertion then catches.
        /// </summary>
        private static DynamicPaytablePageItem PageOf(AbstractNode node)
        {
            while (node != null && !(node is DynamicPaytablePageItem)) node = node.Parent;
            return (DynamicPaytablePageItem) node;
        }

        [Fact]
        public async Task EachPageOfTheMachinesPaytableGetsAPageOfThePopup()
        {
            var stage = new PopupStage();
            var factory = new MachineFactory(stage.Game);
            var controller = new PaytableWithDynamicAssetsPopupController(factory, stage,
                new SlotsGame(new AndroidPlatform(null, new AndroidPlatformOptions())));

            await controller.InitializeAsync();
            controller.Start();
            var popup = await stage.Shown<PaytableWithDynamicAssetsPopup>();

            var pageItems = factory.Pages.Select(PageOf).ToList();
            Assert.All(pageItems, Assert.NotNull);
            // Distinct items show that each sprite was wrapped separately.
            Assert.NotSame(pageItems[0], pageItems[1]);
            popup.Close();
            await stage.RunUntil(() => controller.IsCompleted);
            Assert.True(controller.IsCompleted);
        }
    }
}
