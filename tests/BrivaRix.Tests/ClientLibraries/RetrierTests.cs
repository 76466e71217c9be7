/*
 * Checks Retrier with a ProgressiveDelayRetryPolicy and a filter that allows only IOException.
 * Failures it may retry are repeated until a result arrives, and the first attempt plus the
 * policy's retry count bound the calls.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using ClientLibraries.Common.Retriers;
using Melretix.Api.Http;
using Xunit;

namespace BrivaRix.Tests.ClientLibraries
{
    public class RetrierTests
    {
        [Fact]
        public async Task RetriesARetriableFailureUntilItSucceeds()
        {
            var retrier = new Retrier(new ProgressiveDelayRetryPolicy(3, 1), e => e is IOException);
            var calls = 0;

            var result = await retrier.ExecuteAsync(() =>
            {
                calls++;
                // The call fails twice, so 42 arrives on the third call.
                return calls < 3 ? Task.FromException<int>(new IOException()) : Task.FromResult(42);
            }, CancellationToken.None);

            Assert.Equal(42, result);
            Assert.Equal(3, calls);
        }

        [Fact]
        public async Task GivesUpAfterTheLastRetryOrOnAnErrorItMayNotRetry()
        {
            var retrier = new Retrier(new ProgressiveDelayRetryPolicy(2, 1), e => e is IOException);
            var calls = 0;
            await Assert.ThrowsAsync<IOException>(() => retrier.ExecuteAsync(() => { calls++; throw new IOException(); }, CancellationToken.None));
            // Two retries after the first attempt make three calls. InvalidOperationException
            // fails the filter, so it is thrown after a single call.
            Assert.Equal(3, calls);

            calls = 0;
            await Assert.ThrowsAsync<InvalidOperationException>(() => retrier.ExecuteAsync(() => { calls++; throw new InvalidOperationException(); }, CancellationToken.None));
            Assert.Equal(1, calls);
        }
    }
}
