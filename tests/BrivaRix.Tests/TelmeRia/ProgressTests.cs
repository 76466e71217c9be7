/*
 * Checks how progress steps compose. A controller reads the provider's value and hands it down the
 * tree. A sequence runs its children one after another, and a parallel group starts them all and
 * waits for every one. Each test step logs its name and value, and when run asynchronously it
 * waits until the test completes its Done source.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class ProgressTests
    {
        private class Data : IProgressDataProvider<int>
        {
            public int Value;

            public int GetData() => Value;
        }

        private class Step : IProgress<int>
        {
            private readonly string _name;
            private readonly List<string> _log;
            /// <summary>
            /// Lets the test decide when an asynchronous step ends.
            /// </summary>
            public readonly TaskCompletionSource<bool> Done = new TaskCompletionSource<bool>();

            public Step(string name, List<string> log)
            {
                _name = name;
                _log = log;
            }

            public void SetProgress(int data) => _log.Add(_name + data);

            public async Task SetProgressAsync(int data, CancellationToken token)
            {
                _log.Add(_name + data);
                await Done.Task;
            }
        }

        [Fact]
        public void ControllerHandsTheCurrentDataToEveryStepInOrder()
        {
            var log = new List<string>();
            var data = new Data { Value = 3 };
            var controller = new ProgressController<int>(data, new CompositeSequenceProgress<int>(
                new Step("fly", log), new CompositeParallelProgress<int>(new Step("win", log), new Step("sound", log))));

            controller.UpdateProgress();

            // Every leaf logs the provider's 3 in tree order, the nested parallel steps included.
            Assert.Equal(new[] { "fly3", "win3", "sound3" }, log);
        }

        [Fact]
        public async Task SequenceWaitsForEachStepWhileParallelStartsThemAll()
        {
            var log = new List<string>();
            var first = new Step("a", log);
            var second = new Step("b", log);
            var third = new Step("c", log);
            var fourth = new Step("d", log);
            var run = new CompositeSequenceProgress<int>(
                new CompositeParallelProgress<int>(first, second),
                new CompositeParallelProgress<int>(third, fourth)).SetProgressAsync(1, CancellationToken.None);

            Assert.Equal(new[] { "a1", "b1" }, log);
            first.Done.SetResult(true);
            // The first group still waits on b, so c and d have not started.
            Assert.Equal(2, log.Count);
            second.Done.SetResult(true);
            // c and d may be completed before they start. Their awaits then return at once, so
            // only the order of the log is checked.
            third.Done.SetResult(true);
            fourth.Done.SetResult(true);
            await run;

            Assert.Equal(new[] { "a1", "b1", "c1", "d1" }, log);
        }
    }
}
