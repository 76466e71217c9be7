/*
 * UI control built from the fs_count.object scene resource that shows a free-spin count; SetText
 * writes the string into the fs_icon_count text node.
 */
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot290.Scatter.Counter
{
    [SlotResource("slot/fs_count.object")]
    public class Slot290ScatterFreeSpinCounter : UiControl, ISlot290IconFreeSpinCounter
    {
        public AbstractNode Node => this;

        public Slot290ScatterFreeSpinCounter(AbstractNode rootNode) : base(rootNode)
        {
        }

        public void SetText(string text)
        {
            // Looks the node up by id on every call instead of caching it.
            _sceneObject.FindById<BitmapTextNode>("fs_icon_count").TextRenderer.Text = text;
        }
    }
}
