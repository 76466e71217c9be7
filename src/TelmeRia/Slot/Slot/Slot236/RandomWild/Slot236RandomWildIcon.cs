using TelmeRia.Shared.Slot.Components.MovableIcons;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot236.RandomWild
{
    /// <summary>
    /// A random wild the sumo leaves on the reels, shown over its cell until the reveal.
    /// </summary>
    [SlotResource("slot/icon/random_wild/scene.object")]
    [NotUniquePerMoment(15)]
    public class Slot236RandomWildIcon : UiControl, IMovableIcon
    {
        public AbstractNode Node => this;
        public Point CurrentPosition { get; set; }

        public Slot236RandomWildIcon(AbstractNode rootNode) : base(rootNode)
        {
        }
    }
}
