namespace ZALVETIA.Common.UI.Model
{
    /// <summary>
    /// Prefixes of the keys that dynamic assets are asked for by; the feature's own id follows the
    /// prefix (a palace room's assets are "PalaceRoom" and the room id).
    /// </summary>
    public enum DynamicAssetKey
    {
        PalaceRoom
    }
}
