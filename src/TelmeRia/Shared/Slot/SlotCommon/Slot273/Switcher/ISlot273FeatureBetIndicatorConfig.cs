/*
 * Two small configs: a feature bet indicator node name, and separate activate and deactivate state
 * names.
 */
namespace TelmeRia.Shared.Slot.SlotCommon.Slot273.Switcher
{
    public interface ISlot273FeatureBetIndicatorConfig
    {
        string IndicatorNodeName { get; }
    }
    
    public interface ISlot273IndicatorStatesConfig
    {
        string Activate { get; }
        string Deactivate { get; }
    }
}
