using TelmeRia.Shared;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Components
{
    /// <summary>
    /// Centers the slot scene in the game's design area when the slot loads.
    /// </summary>
    public class SlotCenteringComponent : SlotComponent
    {
        public override void Load(LoadContext context)
        {
            base.Load(context);
            CenterScene(context);
        }

        protected virtual void CenterScene(LoadContext context)
        {
            Utils.CenterScene(context.Scene, context.Game);
        }
    }
}
