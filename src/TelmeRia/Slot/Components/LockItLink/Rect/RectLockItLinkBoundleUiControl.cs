/*
 * Scene UI control wrapping the node of one rectangular bundle; RectBoundleResourceManager creates
 * it with a width and height, and its resource path has two format slots.
 */
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Components.LockItLink.Rect
{
    [NotUniquePerMoment(15)] //in some machines there are more than 12 regions
    [DynamicSlotResource("slot/lockitlink/rect{0}x{1}/scene.object")]
    internal class RectLockItLinkBoundleUiControl : UiControl
    {
        public RectLockItLinkBoundleUiControl(AbstractNode node) : base(node)
        {
        }
    }
}
