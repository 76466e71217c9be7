using TelmeRia.Shared;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Components
{
    /// <summary>
    /// Centering for machines whose scene is laid out by a layout: a layout-based scene is left
    /// where its layout puts it; only a scene without layout is centered by hand.
    /// </summary>
    public class SlotCenteringComponentLayout : SlotCenteringComponent
    {
        protected override void CenterScene(LoadContext context)
        {
            if (!Utils.IsLayoutBased(context.Scene))
                base.CenterScene(context);
        }
    }
}
