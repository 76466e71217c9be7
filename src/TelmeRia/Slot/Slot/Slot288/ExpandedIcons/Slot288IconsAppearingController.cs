/*
 * Switches reel symbols on or off under expanded icons by setting the Visible component on the
 * stopped reel entities. Hiding records the icon, so one later ShowIconsUnderExpanded call can
 * restore every cell hidden since the last restore. This list is separate from
 * Slot288ExpandedIconHolder's, so clearing the holder does not make the symbols visible again.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Slot.Slot.Slot288.ExpandedIcons.Icon;
using Monosyne.Entities;
using ReelsEngine.Components;

namespace TelmeRia.Slot.Slot.Slot288.ExpandedIcons
{
    public class Slot288IconsAppearingController
    {
        /// <summary>
        /// The component index is fetched from the entities engine on every access rather than
        /// cached.
        /// </summary>
        private Index VisibleIndex => _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.Visible);
        private readonly List<ISlot288ExpandedIcon> _expandedIcons;
        private readonly IReelEngine _reelEngine;
        
        public Slot288IconsAppearingController(IReelEngine reelEngine)
        {
            _reelEngine = reelEngine;
            _expandedIcons = new();
        }

        public void HideIconsUnderExpanded(ISlot288ExpandedIcon icon)
        {
            ChangeIconAppearance(icon, false);
            // No check for duplicates is made, so an icon hidden twice is listed twice. Restoring
            // it twice is harmless.
            _expandedIcons.Add(icon);
        }

        public void ShowIconsUnderExpanded()
        {
            ChangeIconsAppearance(true);
            // Visibility is restored before the list is cleared, because ChangeIconsAppearance
            // walks this list.
            _expandedIcons.Clear();
        }

        private void ChangeIconsAppearance(bool visible)
        {
            foreach (ISlot288ExpandedIcon icon in _expandedIcons)
            {
                ChangeIconAppearance(icon, visible);
            }
        }

        private void ChangeIconAppearance(ISlot288ExpandedIcon icon, bool visible)
        {
            for (int x = icon.ReelsPosition.Y; x < icon.ReelsPosition.Y + icon.ReelsSize.Height; x++)
            {
                ChangeIconEntityAppearance(icon.ReelsPosition.X, x, visible);
            }
        }

        private void ChangeIconEntityAppearance(int reel, int line, bool visible) =>
            _reelEngine.GetForceStopedEntity(reel, line)?.Set(VisibleIndex, visible);
    }
}
