/*
 * Keeps the expanded icons currently on screen. Each icon's node is added to a scene container,
 * and the icon itself is kept in a list so other code can enumerate it.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot288.ExpandedIcons.Icon;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot288.ExpandedIcons
{
    public class Slot288ExpandedIconHolder
    {
        private readonly Slot288PositionedItemSceneHolder _visualHolder;
        private readonly List<ISlot288ExpandedIcon> _expandedIcons;

        public Slot288ExpandedIconHolder(Slot288PositionedItemSceneHolder visualHolder)
        {
            _visualHolder = visualHolder;
            _expandedIcons = new List<ISlot288ExpandedIcon>();
        }

        public void HoldIcon(ISlot288ExpandedIcon icon)
        {
            // The node is attached to the scene before the icon is recorded, so GetIcons returns
            // only icons whose nodes are already in the container.
            _visualHolder.AddItem(icon.Node);
            _expandedIcons.Add(icon);
        }

        public void ClearIcons()
        {
            // RemoveAllItems detaches every child of the container, including any added there by
            // other code.
            _visualHolder.RemoveAllItems();
            _expandedIcons.Clear();
        }

        /// <summary>
        /// Returns the live list rather than a copy, so HoldIcon or ClearIcons running during an
        /// enumeration makes the enumerator throw.
        /// </summary>
        public IEnumerable<ISlot288ExpandedIcon> GetIcons() => _expandedIcons;
    }
}
