namespace Slots.Common.API.Model.Machine
{
    /// <summary>
    /// A bet level (or line or multiplier feature) the server offers on a machine; it is open from the user level levelId.
    /// type names a TelmeRia.Core.ReelNetAPI.GameFeatureType.
    /// </summary>
    public class GameFeature
    {
        public int id { get; set; }
        public int levelId { get; set; }
        public long value { get; set; }
        public string type { get; set; }
    }
}
