/*
 * Supplies fixed color and size tokens plus two format strings for background state names; for
 * example, color "1" with sizes "4x5" and "5x5" fills the dynamic format as
 * "color1_size4x5_to_5x5_anim".
 */
namespace TelmeRia.Slot.Slot.Slot199
{
    internal class Slot199BackgroundComponentNameConvention : ISlot199BackgroundComponentNameConvention
    {
        public string StaticBackgroundFormat => "color{0}_size{1}_static";
        public string DynamicBackgroundFormat => "color{0}_size{1}_to_{2}_anim";
        public string DefaultBackgroundStateSizeState => "4x5";
        public string AdditionalLineFirstBackgroundSizeState => "5x5";
        public string AdditionalLineSecondBackgroundSizeState => "6x5";
        public string DefaultBackgroundColorState => "0";
        public string FirstTransitionUpgradeColorState => "1";
        public string SecondTransitionUpgradeColorState => "2";
        public string ThirdTransitionUpgradeColorState => "3";
    }
}
