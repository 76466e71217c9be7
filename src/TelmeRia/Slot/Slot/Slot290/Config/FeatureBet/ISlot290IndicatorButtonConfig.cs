/*
 * Declares the Slot290 feature-bet config naming the indicator button's node.
 */
namespace TelmeRia.Slot.Slot.Slot290.Config.FeatureBet;

public interface ISlot290IndicatorButtonConfig
{
    string IndicatorButtonNodeName { get; }
}
