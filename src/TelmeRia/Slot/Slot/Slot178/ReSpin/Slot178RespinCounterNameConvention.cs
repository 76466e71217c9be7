/*
 * Keeps the Slot170 respin counter naming and overrides only the panel states used when hiding and
 * recovering.
 */
using TelmeRia.Slot.Slot.Slot170.Respins;

namespace TelmeRia.Slot.Slot.Slot178.ReSpin
{
    public class Slot178RespinCounterNameConvention : Slot170RespinCounterNameConvention
    {
        public override string PanelHideState => "default";
        public override string PanelRecoveryState => "spend";
    }
}
