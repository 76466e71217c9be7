/*
 * UI control loaded from the footer indicator scene resource; Show and Hide post "show" and "hide"
 * events to its scene state machine.
 */
using Slots.Common.Scene.Resources.Slot;
using Monosyne.Ext;
using Slots.Common.Screen;

using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace TelmeRia.Slot.Slot.Slot112.Footer
{
    [SlotResource("slot/footer_fs_indicator.object")]
    public class Slot112FooterIndicator : UiControl
    {
        public Slot112FooterIndicator(AbstractNode rootNode)
            : base(rootNode)
        {
        }
        
        public void Show()
        {
            _sceneObject.PostStateMachineEvent("show");
        }

        public void Hide()
        {
            _sceneObject.PostStateMachineEvent("hide");
        }
    }
}
