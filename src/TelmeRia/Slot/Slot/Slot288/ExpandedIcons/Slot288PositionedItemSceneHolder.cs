/*
 * Gives one scene container, found by a node id, through which positioned items are added and
 * cleared. The lookup is deferred until the first AddItem or RemoveAllItems call.
 */
using System;
using TelmeRia.Slot.Scene;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot288.ExpandedIcons
{
    public class Slot288PositionedItemSceneHolder
    {
        private readonly Lazy<ControlNode> _stackedIconHolder;

        public Slot288PositionedItemSceneHolder(ISlotSceneProvider sceneProvider, string nodeId)
        {
            // Because the id comes from the constructor, separate instances can target different
            // containers. The slot scene must already hold the node when it is first used.
            _stackedIconHolder = new Lazy<ControlNode>(() => sceneProvider.SlotScene.FindById<ControlNode>(nodeId));
        }

        public void AddItem(AbstractNode node) => _stackedIconHolder.Value.AddChild(node);

        public void RemoveAllItems() => _stackedIconHolder.Value.RemoveAllChildren();
    }
}
