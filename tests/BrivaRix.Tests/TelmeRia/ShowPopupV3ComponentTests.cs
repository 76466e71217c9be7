/*
 * Checks that a popup requested through the slot popup controller reaches the show component over
 * their shared event aggregator and opens on the stage. The returned task should complete only
 * after the popup closes.
 */
using System.Threading.Tasks;
using BrivaRix.Tests.Popups;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common;
using TelmeRia.Slot.Components.PopupsComponents;
using Xunit;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace BrivaRix.Tests.TelmeRia
{
    public class ShowPopupV3ComponentTests
    {
        private class TestPopup : PopupV3Layout<Unit>
        {
            /// <summary>
            /// A bare concrete layout over the given node, which is enough to open and close.
            /// </summary>
            public TestPopup(ContainerNode node) : base(node) { }
        }

        [Fact]
        public async Task ShowAsyncV3ShowsThePopupOnTheStageAndReturnsWhenItCloses()
        {
            var stage = new PopupStage();
            var events = new EventAggregator();
            var component = new ShowPopupV3Component(stage, events, null);
            component.Subscribe();
            var popup = new TestPopup(new ContainerNode(stage.Game));
            var opened = false;
            popup.OnOpened += () => opened = true;

            var shown = new SlotPopupController(events).ShowAsyncV3(popup);
            await stage.RunUntil(() => opened);
            // The popup is open, so the task must still be pending.
            Assert.False(shown.IsCompleted);

            popup.Close();
            await stage.RunUntil(() => shown.IsCompleted);
            Assert.True(shown.IsCompletedSuccessfully);
        }
    }
}
