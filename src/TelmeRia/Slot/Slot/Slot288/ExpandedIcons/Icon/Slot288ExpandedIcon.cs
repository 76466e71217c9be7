/*
 * A tall wild UI control whose scene object is loaded from a resource path filled in with a
 * number. It exposes itself as a scene node, along with a settable reel position and size. It
 * drives the object's state machine with "anim" and "appear" events.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Slot.Slot288.ExpandedIcons.Icon;
using JetBrains.Annotations;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Slots.Common.Helpers;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot288.ExpandedIcons.Icon
{
    /// <summary>
    /// {0} is filled in to pick a size variant of the same object.
    /// </summary>
    [DynamicSlotResource("slot/tall_wild_x{0}.object")]
    public class Slot288ExpandedIcon : UiControl, ISlot288ExpandedIcon
    {
        public AbstractNode Node => this;
        public global::Monosyne.Point ReelsPosition { get; set; }
        public global::Monosyne.Size ReelsSize { get; set; }

        public Slot288ExpandedIcon(
            AbstractNode rootNode
            ) : base(rootNode)
        {
        }

        public Task AnimAsync(CancellationToken token)
        {
            // The event is posted but not awaited, and a completed task is returned at once, so
            // callers continue before the animation ends.
            _sceneObject.PostStateMachineEventAsync("anim", token)
                .WithCancellation(token);
            return Task.CompletedTask;
        }

        public Task AppearAsync(CancellationToken token)
        {
            // Returns the posted-event task, so awaiting callers wait until the appear event
            // finishes or the token cancels it.
            return _sceneObject.PostStateMachineEventAsync("appear", token)
                .WithCancellation(token);
        }
    }
}
