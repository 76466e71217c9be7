/*
 * Checks the waiting rules of LockWithCancellation. While the lock is held, a newer caller asking
 * with ExecuteLockType.Last cancels an earlier waiter of that kind. Disposing the lock cancels
 * everyone still waiting. The handle returned by each successful call releases the lock when it is
 * disposed.
 */
using System;
using System.Threading.Tasks;
using Slots.Common.Helpers;
using Xunit;

namespace BrivaRix.Tests.SlotsCommon
{
    public class LockWithCancellationTests
    {
        [Fact]
        public async Task ANewerLastCallerCancelsTheOneStillWaiting()
        {
            var gate = new LockWithCancellation();
            var holder = await gate.ExecuteWithCancellationAsync();
            var first = gate.ExecuteWithCancellationAsync(ExecuteLockType.Last);
            var second = gate.ExecuteWithCancellationAsync(ExecuteLockType.Last);

            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => first);
            Assert.False(second.IsCompleted);
            // Releasing the holder lets the surviving waiter in, and its handle is then disposed
            // as well.
            holder.Dispose();
            (await second).Dispose();
        }

        [Fact]
        public async Task DisposingTheLockCancelsEveryWaiter()
        {
            var gate = new LockWithCancellation();
            await gate.ExecuteWithCancellationAsync();
            var waiting = gate.ExecuteWithCancellationAsync();

            gate.Dispose();

            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => waiting);
        }
    }
}
