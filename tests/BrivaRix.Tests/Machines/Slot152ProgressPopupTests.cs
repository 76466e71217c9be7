/*
 * Drives Slot152ProgressPopupEventSenderComponent with an EndProgressBonus event for a win of
 * 3000. A PopupStage has a ShowPopupV3Component subscribed to the same EventAggregator that the
 * load context carries. The popup must show the win as "3,000" and leave the bonus awaiter's task
 * open. Clicking the popup's back button must then complete the task, so the bonus waits on the
 * popup being closed.
 */
using System.Threading;
using System.Threading.Tasks;
using BrivaRix.Tests.Popups;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.Slot.Slot152;
using TelmeRia.Slot.SlotCommon;
using Xunit;
using ZALVETIA.Common.UI.UserInterface.Popups.ProgressBonus;

#pragma warning disable CS0618 // LoadContext, MachineEnvironment and Awaiter are obsolete in the parts, and still what they run on.

namespace BrivaRix.Tests.Machines
{
    public class Slot152ProgressPopupTests
    {
        [Fact]
        public async Task TheProgressBonusWaitsUntilItsWinPopupIsClosed()
        {
            var stage = new PopupStage();
            var events = new EventAggregator();
            // Subscribing to the aggregator that the context also gets is what lets the sender's
            // popup request reach the stage.
            new ShowPopupV3Component(stage, events, null).Subscribe();
            var context = new LoadContext(null, null, new BaseReelsGame(null), new DefaultGraphicsSlotParams(), new ResponseWrapper(false),
                stage.Game, null, null, null, null, null, null, null, null, null, null, null, new CancellationTokenSource(), events, null);
            var sender = new Slot152ProgressPopupEventSenderComponent();
            sender.SetGameEnvironment(new MachineEnvironment(context, null, null, null, null, null, new SlotUiControlFactory(stage.Game), null));
            var bonus = new Awaiter();
            // The test holds one reference across Handle and drops it right after, so the
            // still-incomplete task then depends only on what Handle set up.
            bonus.AddRef();

            sender.Handle(new SlotEvents.EndProgressBonus(bonus, 3000));
            bonus.Release();
            var popup = await stage.Shown<EndProgressBonusPopupV3>();

            Assert.Equal("3,000", popup.SceneObject.FindById<AbstractTextRendererNode>("totalwin_text").TextRenderer.Text);
            Assert.False(bonus.Task.IsCompleted);
            popup.SceneObject.FindById<ButtonNode>("back_button").DoClick();
            await stage.RunUntil(() => bonus.Task.IsCompleted);
            Assert.True(bonus.Task.IsCompleted);
        }
    }
}
