/*
 * Supplies the respin counter panel's state names: "static" to show it, "hide" to hide it, and
 * "spend" to update it.
 */
namespace TelmeRia.Slot.Slot.Slot170.Respins
{
    using Slot137;

    public class Slot170RespinCounterNameConvention : Slot137RespinCounterNameConvention
    {
        public override string PanelShowState => "static";

        public override string PanelHideState => "hide";

        public override string PanelUpdateState => "spend";
    }
}
