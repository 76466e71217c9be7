/*
 * Checks WithCancellation. Waiting on a task that never finishes ends with an
 * OperationCanceledException, or a subclass, once the token is cancelled. A task that has already
 * failed rethrows its own InvalidOperationException with its message intact, not wrapped.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Slots.Common.Helpers;
using Xunit;

namespace BrivaRix.Tests.SlotsCommon
{
    public class CancellationExtensionsTests
    {
        [Fact]
        public async Task StopsWaitingWhenTokenIsCancelled()
        {
            var neverEnds = new TaskCompletionSource<int>();
            using (var cts = new CancellationTokenSource())
            {
                var waiting = neverEnds.Task.WithCancellation(cts.Token);
                cts.Cancel();
                await Assert.ThrowsAnyAsync<OperationCanceledException>(() => waiting);
            }
        }

        [Fact]
        public async Task GivesTheTasksOwnFailure()
        {
            var failing = Task.FromException(new InvalidOperationException("boom"));
            var e = await Assert.ThrowsAsync<InvalidOperationException>(() => failing.WithCancellation(new CancellationTokenSource().Token));
            Assert.Equal("boom", e.Message);
        }
    }
}
