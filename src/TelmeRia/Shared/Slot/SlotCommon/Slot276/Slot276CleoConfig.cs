namespace TelmeRia.Shared.Slot.SlotCommon.Slot276
{
    /// <summary>
    /// Cleo's feature.
    /// </summary>
    public class Slot276CleoConfig : Slot276FeatureConfig
    {
    }
}
