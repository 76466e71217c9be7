/*
 * Checks BlockingActionQueue in three cases. Added commands run one at a time in the order given,
 * and the first starts inside AddAction. A unique command whose type matches the running command
 * is dropped. A command that throws does not stop the ones after it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Slots.Common.BlockingAction;
using Xunit;

namespace BrivaRix.Tests.SlotsCommon
{
    public class BlockingActionQueueTests
    {
        [Fact]
        public async Task RunsActionsOneAfterAnother()
        {
            var queue = new BlockingActionQueue();
            var log = new List<string>();
            var firstGate = new TaskCompletionSource<bool>();
            var secondDone = new TaskCompletionSource<bool>();

            queue.AddAction(new BlockingActionCommand(async () =>
            {
                log.Add("first start");
                await firstGate.Task;
                log.Add("first end");
            }));
            queue.AddAction(new BlockingActionCommand(() =>
            {
                log.Add("second");
                secondDone.SetResult(true);
                return Task.CompletedTask;
            }));

            // The first command has already run up to its await inside AddAction. The second has
            // not started while the first waits.
            Assert.Equal(new[] {"first start"}, log);
            firstGate.SetResult(true);
            // The second command runs only after the first resumes, so the test awaits its signal
            // instead of checking the log at once.
            await secondDone.Task;
            Assert.Equal(new[] {"first start", "first end", "second"}, log);
            Assert.False(queue.IsBusy);
        }

        [Fact]
        public void UniqueActionOfARunningTypeIsDropped()
        {
            var queue = new BlockingActionQueue();
            var gate = new TaskCompletionSource<bool>();
            var runs = 0;

            queue.AddAction(new BlockingActionCommand(() => gate.Task, BlockingActionCommandType.BigWin));
            queue.AddAction(new BlockingActionCommand(() => { runs++; return Task.CompletedTask; },
                BlockingActionCommandType.BigWin, isUnique: true));
            // The unique BigWin command was added while another BigWin was running. It never runs,
            // even after the gate opens and the running one ends.
            gate.SetResult(true);

            Assert.Equal(0, runs);
        }

        [Fact]
        public async Task FailingActionDoesNotStopTheQueue()
        {
            var queue = new BlockingActionQueue();
            var done = new TaskCompletionSource<bool>();

            // This delegate throws as soon as it is invoked instead of returning a faulted task.
            // The next command still runs.
            queue.AddAction(new BlockingActionCommand(() => throw new System.InvalidOperationException()));
            queue.AddAction(new BlockingActionCommand(() => { done.SetResult(true); return Task.CompletedTask; }));

            Assert.True(await done.Task);
        }
    }
}
