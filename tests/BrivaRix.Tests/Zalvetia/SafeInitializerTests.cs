using System.Threading.Tasks;
using Xunit;
using ZALVETIA.Common.Model.BoostMode.Utils;

namespace BrivaRix.Tests.Zalvetia
{
    public class SafeInitializerTests
    {
        [Fact]
        public async Task ASetUpCutShortByDisposeEndsWithTheDefaultResult()
        {
            var initializer = new SafeInitializer();
            var started = new TaskCompletionSource<bool>();

            var setUp = initializer.InitializeAsync(this, async () =>
            {
                started.SetResult(true);
                await Task.Delay(-1, initializer.Token);
                return "icons";
            });
            await started.Task;
            initializer.Dispose();

            Assert.Null(await setUp);
            Assert.Equal("icons", await new SafeInitializer().InitializeAsync(this, () => Task.FromResult("icons")));
        }
    }
}
