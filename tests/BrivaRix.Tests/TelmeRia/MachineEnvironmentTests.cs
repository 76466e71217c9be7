/*
 * Checks that a slot state listener wired to a machine environment reacts to free-spin events only
 * while subscribed. The context carries just the game objects and the event aggregator these steps
 * use. Everything else is null.
 */
using System.Threading;
using Slots.Common;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot;
using TelmeRia.Slot.SlotCommon;
using Xunit;
using FreeSpinEvents = TelmeRia.Core.EventArgs.FreeSpins;

#pragma warning disable CS0618 // LoadContext and MachineEnvironment are obsolete in the parts, and still what they run on.

namespace BrivaRix.Tests.TelmeRia
{
    public class MachineEnvironmentTests
    {
        [Fact]
        public void AComponentOfTheMachineHearsItsEventsFromSubscribeToUnsubscribe()
        {
            var events = new EventAggregator();
            var context = new LoadContext(null, null, new BaseReelsGame(null), new DefaultGraphicsSlotParams(),
                new ResponseWrapper(false), new SlotsGame(), null, null, null, null, null, null, null, null, null, null,
                null, new CancellationTokenSource(), events, null);
            var environment = new MachineEnvironment(context, null, null, null, null, null, null, null);
            var listener = new SlotStateListener();

            // The listener gets the environment and its state machine before it loads the context
            // and subscribes.
            listener.SetGameEnvironment(environment);
            listener.InitializeStateMachine();
            listener.Load(context);
            listener.Subscribe();
            events.SendMessage(new FreeSpinEvents.Start(null, 1, 10, 10, 0));
            Assert.Same(environment, context.GameEnvironment);
            Assert.True(listener.IsFreeSpins);

            listener.Unsubscribe();
            events.SendMessage(new FreeSpinEvents.End(null, 0, 0, 0));
            // The end event sent after Unsubscribe is not heard, so the free-spin flag stays set.
            Assert.True(listener.IsFreeSpins);
        }
    }
}
