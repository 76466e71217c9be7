/*
 * Adapts the respin counter panel for Slot170. The update sound is taken from the first child
 * under the root of the sound node found by the base class. Hiding posts "default" to the panel,
 * while GetHideAction returns the panel's "hide" animation so callers can sequence it themselves.
 */
namespace TelmeRia.Slot.Slot.Slot170.Respins
{
    using System.Linq;
    using Monosyne.Actions.Interval;
    using Monosyne.Ext;
    using Monosyne.Scene.V3;
    using ReelsEngine.V2ToV3Migration;
    using Slot137.Respins;
    using Slots.Common.Utils.Machines;

    public class Slot170RespinCounterPanelComponent : Slot137RespinCounterPanelComponent
    {
        public Slot170RespinCounterPanelComponent(
            ISlot137RespinCounterNameConvention nameConvention,
            int updateDelay)
            : base(nameConvention, updateDelay)
        {
        }

        protected override SoundPlayerNode FindUpdateSound()
        {
            var sound = base.FindUpdateSound();

            var firstChild = sound?.Root.Children.FirstOrDefault();

            // Null is returned when the base finds no sound or when its root has no children.
            return firstChild == null 
                ? null
                : UtilsV3.GetSound(firstChild);
        }

        public override void Hide()
        {
            Panel?.PostStateMachineEvent("default");
        }

        public override AbstractIntervalAction GetHideAction()
        {
            // Unlike the null-conditional in Hide, this dereferences Panel directly.
            return Panel.GetAnimation("hide");
        }
    }
}
