/*
 * Checks that VersionUpdateStatus runs the given action only when the current version is newer
 * than the previous one.
 */
using Xunit;
using ZALVETIA.Common.Analytics;

namespace BrivaRix.Tests.Zalvetia
{
    public class VersionUpdateStatusTests
    {
        /// <summary>
        /// Equal versions and a missing previous version both leave the action unrun.
        /// </summary>
        [Theory]
        [InlineData("1.0", "1.1", true)]
        [InlineData("1.1", "1.1", false)]
        [InlineData(null, "1.1", false)]
        public void OnlyANewerVersionThanTheLastLaunchRunsTheAction(string previous, string current, bool runs)
        {
            var ran = false;
            new VersionUpdateStatus(previous, current).ExecuteActionIfVersionWasUpdated(() => ran = true);
            Assert.Equal(runs, ran);
        }
    }
}
