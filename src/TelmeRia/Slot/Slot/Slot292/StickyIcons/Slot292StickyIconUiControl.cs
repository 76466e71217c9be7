/*
 * Wraps one sticky-icon scene object loaded from the slot resource in the attribute. Callers drive
 * its scene state machine by posting an event string such as "state_1" or "transition".
 */
using Monosyne.Ext;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot292.StickyIcons;

[SlotResource("slot/sticky_icons/sticky_icons_13.object")]
[NotUniquePerMoment(20)]
public class Slot292StickyIconUiControl : UiControl
{
    public Slot292StickyIconUiControl(Monosyne.Scene.V3.AbstractNode rootNode) : base(rootNode)
    {
    }

    public void SetState(string state)
    {
        _sceneObject.PostStateMachineEvent(state);
    }
}
