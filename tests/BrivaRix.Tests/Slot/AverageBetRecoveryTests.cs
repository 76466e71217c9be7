/*
 * Sends free spin recovery events to the average bet recovery component through a conditional
 * decorator and counts how often the wrapped controller is asked to set the average bet.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.AverageBet;
using Xunit;
using FreeSpins = TelmeRia.Core.EventArgs.FreeSpins;

namespace BrivaRix.Tests.Slot
{
    public class AverageBetRecoveryTests
    {
        /// <summary>
        /// Counts only SetAverageBet; SetLastBet does nothing, so a call to it leaves the count
        /// alone.
        /// </summary>
        private class RecordingController : IAverageBetController
        {
            public int AverageBetCalls;

            public void SetAverageBet() => AverageBetCalls++;

            public void SetLastBet() { }
        }

        [Fact]
        public void RecoveredFreeSpinsSetTheAverageBetOnlyWhileTheDecoratorConditionHolds()
        {
            var inner = new RecordingController();
            // Captured by the decorator's condition, so flipping it between the two Handle calls
            // changes the result without rebuilding anything.
            var isSuperFreeSpins = false;
            var controller = new ConditionalAverageBetControllerDecorator(inner, new FuncCondition(() => isSuperFreeSpins));
            // The component's own condition always holds, so only the decorator's condition
            // decides whether the call reaches the inner controller.
            var component = new AverageBetRecoveryComponent(controller, null, new FuncCondition(() => true));

            component.Handle(new FreeSpins.Recovery(3, 10, 0, 0, 0));
            Assert.Equal(0, inner.AverageBetCalls);

            isSuperFreeSpins = true;
            component.Handle(new FreeSpins.Recovery(3, 10, 0, 0, 0));
            Assert.Equal(1, inner.AverageBetCalls);
        }
    }
}
