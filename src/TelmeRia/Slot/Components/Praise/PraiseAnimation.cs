/*
 * Wraps the praise scene, found by its SlotResource path, as a UI control whose PlayAsync plays it
 * on and then off.
 */
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Components.Praise
{
    [SlotResource("slot/popups/praise/scene.object")]
    public class PraiseAnimation : Slots.Common.Screen.UiControl
    {
        public PraiseAnimation(AbstractNode rootNode) : base(rootNode)
        {
        }

        public async System.Threading.Tasks.Task PlayAsync()
        {
            // Waits for the "on" sequence to finish before switching to "off".
            await _sceneObject.PostStateMachineEventAsync("on", default);
            // Not awaited, so PlayAsync completes as soon as "off" is posted.
            _sceneObject.PostStateMachineEvent("off");
        }
    }
}
