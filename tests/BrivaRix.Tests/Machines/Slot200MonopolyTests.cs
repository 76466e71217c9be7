/*
 * Creates Slot200's monopoly control component by name with a stub stage and a MachineEnvironment,
 * then calls TryToStartFreeSpins with a collect response of 8 free spins. It cancels the stage's
 * token, which stands for leaving the machine, and runs the queued work of a frame-loop
 * synchronization context for 50 frames, expecting no exception. The game-thread context is
 * installed only for the test and restored in finally.
 */
using System;
using System.Reflection;
using System.Threading;
using Monosyne.Threading;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.StagesBase;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot;
using TelmeRia.Slot.SlotCommon;
using Xunit;

#pragma warning disable CS0618 // LoadContext and MachineEnvironment are obsolete in the parts, and still what they run on.

namespace BrivaRix.Tests.Machines
{
    public class Slot200MonopolyTests
    {
        private class Stage : IStageHolder, IStage
        {
            /// <summary>
            /// Cancelling this source cancels StageCancellationToken, the token the component gets
            /// from the stage.
            /// </summary>
            public readonly CancellationTokenSource Left = new CancellationTokenSource();
            public IStage CurrentStage => this;
            public CancellationToken StageCancellationToken => Left.Token;
            public IViewContext Screen => null;
        }

        /// <summary>
        /// The board's free-spins square waits for the free spins to start; leaving the machine meanwhile ends the
        /// wait quietly on the game thread.
        /// </summary>
        [Fact]
        public void LeavingTheMachineWhileTheBoardsFreeSpinsStartEndsTheWaitQuietly()
        {
            var stage = new Stage();
            var context = new LoadContext(null, null, new BaseReelsGame(null), new DefaultGraphicsSlotParams(), new ResponseWrapper(false),
                new SlotsGame(), null, null, null, null, null, null, null, null, null, null, null, new CancellationTokenSource(), new EventAggregator(), null);
            var type = typeof(SlotsGame).Assembly.GetType("TelmeRia.Slot.Slot.Slot200.Monopoly.Slot200MonopolyControlComponent");
            // Only public constructors are searched; the stage is the last of the five arguments
            // and the others are null.
            var component = Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public, null,
                new object[] { null, null, null, null, stage }, null);
            type.GetMethod("SetGameEnvironment").Invoke(component, new object[] { new MachineEnvironment(context, null, null, null, null, null, null, null) });
            // A context bound to the current thread; the loop below runs the work queued on it
            // with RunQueued.
            var gameThread = new FrameLoopSynchronizationContext(Environment.CurrentManagedThreadId);
            var previous = SynchronizationContext.Current;
            // Installed before TryToStartFreeSpins, so continuations started there are queued on
            // this context.
            SynchronizationContext.SetSynchronizationContext(gameThread);
            try
            {
                type.GetMethod("TryToStartFreeSpins", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(component, new object[] { new FarmCollectResponse { freeSpinsCount = 8 } });
                // Cancelled after the free spins wait has begun.
                stage.Left.Cancel();

                Assert.Null(Record.Exception(() =>
                {
                    // 50 frames about 10 ms apart, roughly half a second, give the cancelled wait
                    // time to finish on this thread.
                    for (var frame = 0; frame < 50; frame++)
                    {
                        gameThread.RunQueued();
                        Thread.Sleep(10);
                    }
                }));
            }
            finally
            {
                // Restores the context that was current before the test.
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }
    }
}
