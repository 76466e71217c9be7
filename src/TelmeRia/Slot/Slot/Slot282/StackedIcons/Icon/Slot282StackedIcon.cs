/*
 * Scene control for one stacked-symbol animation. The factory fills the resource path from the
 * icon id, height and width. PlayAsync posts "play" to the control's state machine and completes
 * when that finishes or the token is cancelled.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Helpers;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot282.StackedIcons.Icon
{
    [DynamicSlotResource("slot/stacked_anim_{0}/stacked_icon_{1}x{2}.object")]
    public class Slot282StackedIcon : UiControl, ISlot282StackedIcon
    {
        public AbstractNode Node => this;
        
        public Slot282StackedIcon(AbstractNode rootNode) : base(rootNode)
        {
        }

        public Task PlayAsync(CancellationToken token) => _sceneObject.PostStateMachineEventAsync("play", token).WithCancellation(token);
    }
}
