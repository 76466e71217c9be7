/*
 * Slot249 wheel UI control, loaded from the slot/popups/wheel scene resource, that shows the wheel
 * level through a state-machine event.
 */
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.Wheel;
using TelmeRia.Slot.Slot.Slot221.Wheel;
using TelmeRia.Slot.Wheel;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Controls.Stateful;
using Monosyne.Scene.V3.Widgets;

namespace TelmeRia.Slot.Slot.Slot249.Wheel
{
    [Slots.Common.Scene.Resources.Slot.SlotResource("slot/popups/wheel/scene.object")]
    public class Slot249WheelUiControl : WheelUiControlBase
    {
        public Slot249WheelUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// Posts "show_" plus the level, so level 2 posts "show_2". The bonus processor passes the
        /// start response's bonus id here.
        /// </summary>
        public override void SetLevel(int level)
        {
            WheelObject.PostStateMachineEvent($"show_{level}");
        }
      
    }
}
