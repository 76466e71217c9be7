/*
 * Checks NetFrameworkPersistentStorage in a fresh temp directory. A stored DeviceGuid restores
 * under its key, and removing it returns true once. After that, restore returns false with a null
 * output, and a second remove returns false.
 */
using System.IO;
using ClientLibraries.Common.PersistentStorage;
using Telrania.Serialization;
using UserService.Authentication;
using Xunit;

namespace BrivaRix.Tests.ClientLibraries
{
    public class PersistentStorageTests
    {
        [Fact]
        public void StoresRestoresAndRemovesUnderAKey()
        {
            var directory = Directory.CreateTempSubdirectory().FullName;
            var storage = new NetFrameworkPersistentStorage(directory, new JsonDtoFormatter());

            storage.StoreData("device", new DeviceGuid("g-1"));

            Assert.True(storage.RestoreData("device", out DeviceGuid restored));
            Assert.Equal("g-1", restored.Value);
            Assert.True(storage.RemoveData("device"));
            Assert.False(storage.RestoreData("device", out restored));
            Assert.Null(restored);
            Assert.False(storage.RemoveData("device"));
        }
    }
}
