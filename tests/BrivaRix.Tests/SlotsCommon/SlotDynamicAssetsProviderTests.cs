/*
 * Checks that SlotDynamicAssetsProvider answers from the file system relative to the working
 * directory. A slot counts as present once a game9001_common folder exists. It counts as
 * preloaded, and as supporting an asset type, once that type's subfolder, here Particles, appears
 * inside it.
 */
using System.IO;
using Slots.Common.Slot.DynamicAssets;
using Xunit;

namespace BrivaRix.Tests.SlotsCommon
{
    public class SlotDynamicAssetsProviderTests
    {
        [Fact]
        public void ASlotIsKnownByItsCommonPackageAndPreloadedAndSupportingATypeByThatTypesFolderInIt()
        {
            var provider = new SlotDynamicAssetsProvider();
            Assert.False(provider.Contains(9001));

            // The folder is created in the working directory and deleted in finally, so a failing
            // assertion does not leave it behind for later runs.
            Directory.CreateDirectory("game9001_common");
            try
            {
                Assert.True(provider.Contains(9001));
                Assert.False(provider.IsPreloadingCompleted(9001));
                Assert.False(provider.IsAssetTypeSupportedAsync(9001, "Particles").Result);

                Directory.CreateDirectory(Path.Combine("game9001_common", "Particles"));
                Assert.True(provider.IsPreloadingCompleted(9001));
                Assert.True(provider.IsAssetTypeSupportedAsync(9001, "Particles").Result);
                // A Particles folder alone does not make Sounds supported; each type needs its own
                // folder.
                Assert.False(provider.IsAssetTypeSupportedAsync(9001, "Sounds").Result);
            }
            finally
            {
                Directory.Delete("game9001_common", true);
            }
        }
    }
}
