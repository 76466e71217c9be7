using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Monosyne.Ext;

namespace Slots.Common.Slot.DynamicAssets
{
    /// <summary>
    /// The slots' dynamic assets as they are on the device: a slot's assets of one type are the folder named after
    /// the type (its <see cref="SlotDynamicAssetType"/> string) in the machine's common package. No part downloads
    /// them, so a slot is known when its common package is there, and preloaded when that holds assets of a type.
    /// </summary>
    public class SlotDynamicAssetsProvider : ISlotDynamicAssetsPreloadingStatusProvider, ISlotSupportedDynamicAssetTypesProvider
    {
        private const string GameCommonPattern = "game{0}_common";

        public bool Contains(int slotId) => Directory.Exists(string.Format(GameCommonPattern, slotId));

        public bool IsPreloadingCompleted(int slotId) => Enum.GetValues<SlotDynamicAssetType>().Any(type => IsOnDevice(slotId, type.String()));

        public Task<bool> IsAssetTypeSupportedAsync(int slotId, string assetType) => Task.FromResult(IsOnDevice(slotId, assetType));

        private static bool IsOnDevice(int slotId, string assetType) =>
            Directory.Exists(Path.Combine(string.Format(GameCommonPattern, slotId), assetType));
    }
}
