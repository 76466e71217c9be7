/*
 * Overlay control for one sticky scatter cell, driven by state machine events named from the icon
 * id. StaticAsync posts "icon_19" for id 19, AnimAsync posts "anim_19", and HideAsync returns the
 * overlay to "default".
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot285.Sticky
{
    [SlotResource("slot/stickyicons/scene.object")]
    [NotUniquePerMoment(30)]
    public class Slot285ScatterUiControl : UiControl
    {
        public Slot285ScatterUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        public Task StaticAsync(int id, CancellationToken token)
        {
            return _sceneObject.PostStateMachineEventAsync("icon_" + id, token);
        }

        public Task AnimAsync(int id, CancellationToken token)
        {
            return _sceneObject.PostStateMachineEventAsync("anim_" + id, token);
        }

        public Task HideAsync(CancellationToken token)
        {
            return _sceneObject.PostStateMachineEventAsync("default", token);
        }
    }
}
