/*
 * Checks that TaskHelpers.FromEvent turns one raise of an event into a task, which completes with
 * the raised value or cancels with its token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Slots.Common.Helpers;
using Xunit;

namespace BrivaRix.Tests.SlotsCommon
{
    public class TaskHelpersTests
    {
        private event Action<int> Picked;

        [Fact]
        public async Task FromEventGivesTheFirstValueAndUnsubscribes()
        {
            var task = TaskHelpers.FromEvent<int>(e => Picked += e, e => Picked -= e);
            Picked?.Invoke(7);

            Assert.Equal(7, await task);
            // Picked is null only once every handler is gone, so this shows the handler added
            // through the first callback was removed through the second.
            Assert.Null(Picked);
        }

        [Fact]
        public async Task CancellingUnsubscribesAndCancelsTheTask()
        {
            var cancel = new CancellationTokenSource();
            var task = TaskHelpers.FromEvent<int>(e => Picked += e, e => Picked -= e, cancel.Token);
            cancel.Cancel();

            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => task);
            Assert.Null(Picked);
        }
    }
}
