/*
 * Names for background animations: static and dynamic background format strings, size states for
 * the default background and two additional lines, and color states for the default background and
 * three upgrade transitions.
 */
namespace TelmeRia.Slot.Slot.Slot199
{
    /// <summary>
    /// Slot 199 background animations convention
    /// </summary>
    public interface ISlot199BackgroundComponentNameConvention
    {
        string StaticBackgroundFormat{ get; }
        string DynamicBackgroundFormat { get; }
        string DefaultBackgroundStateSizeState { get; }
        string AdditionalLineFirstBackgroundSizeState { get; }
        string AdditionalLineSecondBackgroundSizeState { get; }
        string DefaultBackgroundColorState { get; }
        string FirstTransitionUpgradeColorState { get; }
        string SecondTransitionUpgradeColorState { get; }
        string ThirdTransitionUpgradeColorState { get; }
    }
}
