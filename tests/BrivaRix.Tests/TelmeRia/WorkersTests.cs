/*
 * Tests the condition-gated workers and DelayWorker. ConditionalWorker and SingleConditionalWorker
 * look up a named condition from an IConditionProvider and run inner workers based on it.
 * DelayWorker completes from game frame pulses, or ends with cancellation when its token is
 * cancelled. Conditions is an in-memory provider and Recording counts runs, so each outcome is
 * read from counters and task states.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class WorkersTests
    {
        private class Conditions : IConditionProvider
        {
            /// <summary>
            /// Keyed by condition name; registering the same key again replaces the earlier
            /// condition.
            /// </summary>
            public readonly Dictionary<string, IConditionBase> All = new Dictionary<string, IConditionBase>();

            public void RegisterCondition(string key, IConditionBase condition) => All[key] = condition;

            /// <summary>
            /// A missing key throws KeyNotFoundException, and a stored condition of another type
            /// throws InvalidCastException; the same holds for GetCondition.
            /// </summary>
            public ICondition<T> GetGenericCondition<T>(string key) => (ICondition<T>)All[key];

            public TCondition GetCondition<TCondition>(string key) where TCondition : IConditionBase => (TCondition)All[key];
        }

        private class Recording : IWorker
        {
            public int Runs;

            /// <summary>
            /// Completes synchronously, so awaiting it never yields.
            /// </summary>
            public Task DoWorkAsync(CancellationToken token)
            {
                Runs++;
                return Task.CompletedTask;
            }
        }

        [Fact]
        public async Task ConditionalWorkerAsksTheConditionEachTimeItRuns()
        {
            var holds = true;
            var conditions = new Conditions();
            // The lambda reads the local holds, so changing it later changes what the condition
            // reports.
            conditions.RegisterCondition("IsLastHunter", new FuncCondition(() => holds));
            var whenTrue = new Recording();
            var whenFalse = new Recording();
            var worker = new ConditionalWorker(whenTrue, whenFalse, conditions, "IsLastHunter");

            await worker.DoWorkAsync(CancellationToken.None);
            holds = false;
            await worker.DoWorkAsync(CancellationToken.None);

            // One run each shows the condition is evaluated on every DoWorkAsync call, not once at
            // construction.
            Assert.Equal(1, whenTrue.Runs);
            Assert.Equal(1, whenFalse.Runs);
        }

        [Fact]
        public async Task SingleConditionalWorkerSkipsItsWorkWhenTheConditionFails()
        {
            var conditions = new Conditions();
            conditions.RegisterCondition("IsAnyFreeSpinsNext", new FuncCondition(() => false));
            var inner = new Recording();

            await new SingleConditionalWorker(inner, conditions, "IsAnyFreeSpinsNext").DoWorkAsync(CancellationToken.None);

            Assert.Equal(0, inner.Runs);
        }

        [Fact]
        public void DelayWorkerEndsOnceTheGameTimeReachesTheDelay()
        {
            var game = new Game();
            var work = new DelayWorker(game.FramePulse, 100).DoWorkAsync(CancellationToken.None);

            // 60 ms is short of the 100 ms delay. The second 60 ms tick brings game time to 120
            // and completes the task during that tick.
            game.Tick(TimeSpan.FromMilliseconds(60));
            Assert.False(work.IsCompleted);
            game.Tick(TimeSpan.FromMilliseconds(60));

            Assert.True(work.IsCompletedSuccessfully);
        }

        [Fact]
        public async Task CancellingTheTokenCancelsTheDelay()
        {
            var game = new Game();
            using var source = new CancellationTokenSource();
            var work = new DelayWorker(game.FramePulse, 100).DoWorkAsync(source.Token);

            source.Cancel();

            // ThrowsAnyAsync also accepts TaskCanceledException, which derives from
            // OperationCanceledException.
            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => work);
        }
    }
}
