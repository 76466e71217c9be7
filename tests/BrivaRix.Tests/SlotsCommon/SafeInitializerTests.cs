/*
 * Checks that disposing a SafeInitializer while its work awaits the initializer's token ends
 * InitializeAsync with null instead of an exception.
 */
using System.Threading.Tasks;
using Slots.Common.Helpers;
using Xunit;

namespace BrivaRix.Tests.SlotsCommon
{
    public class SafeInitializerTests
    {
        [Fact]
        public async Task DisposingDuringTheWorkEndsItWithNoResultInsteadOfAFailure()
        {
            var initializer = new SafeInitializer();
            var started = new TaskCompletionSource<bool>();

            var work = initializer.InitializeAsync(this, async () =>
            {
                started.SetResult(true);
                await Task.Delay(-1, initializer.Token);
                return "icons";
            });
            // Waiting on started ensures the work is already inside the delay when Dispose cancels
            // it.
            await started.Task;
            initializer.Dispose();

            Assert.Null(await work);
        }
    }
}
