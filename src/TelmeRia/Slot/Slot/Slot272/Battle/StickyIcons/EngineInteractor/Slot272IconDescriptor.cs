/*
 * An immutable snapshot of one engine's landed icon id, whether it is the last engine, and the
 * scene holder it belongs to.
 */
using TelmeRia.Core;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot272.Battle.StickyIcons.EngineInteractor
{
    class Slot272IconDescriptor
    {
        public IReelEngine Engine { get; }
        public int IconId { get; }
        public bool IsSlotStopped { get; }
        public AbstractNode Holder { get; }

        public Slot272IconDescriptor(IReelEngine engine, int iconId, bool isSlotStopped, AbstractNode holder)
        {
            Engine = engine;
            IconId = iconId;
            IsSlotStopped = isSlotStopped;
            Holder = holder;
        }
    }
}
