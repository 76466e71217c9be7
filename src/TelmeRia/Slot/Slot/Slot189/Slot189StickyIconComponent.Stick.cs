using System.Linq;
using TelmeRia.Slot.SlotCommon.Slot189;

namespace TelmeRia.Slot.Slot.Slot189
{
    /// <summary>
    /// Sticking the pearls (the part of the component its other members call): as Slot242's sticky pigs, which
    /// follow this component.
    /// </summary>
    internal partial class Slot189StickyIconComponent
    {
        /// <summary>
        /// Puts a pearl over every pearl icon of the last response that is not stuck yet: those of the stopped
        /// reel, or of every reel for -1. The reel icon under it is hidden; the pearl plays its landing ("anim")
        /// on a reel stop and only shows ("show") when every reel is stuck at once.
        /// </summary>
        public void StickIcons(int reelIndex)
        {
            var icons = Slot189Helper.GetIcons(LastResponse, id => _slotConfig.Respins.IsPearlIcon(id))
                .Where(icon => reelIndex < 0 || icon.Reel == reelIndex)
                .Except(_stickedIcons, _overlayIconsAnimationComparer)
                .ToList();
            if (icons.Count == 0)
            {
                return;
            }

            HideEntities(icons);
            foreach (var icon in icons)
            {
                // Lines count from the bottom and the rotation engines from the top, as in HideEntities.
                var lineIndex = RotationReelEngines.Count - icon.Line - 1;
                var node = LoadStickyObject(icon.DrawableIndex, RotationReelEngines.ElementAt(lineIndex), icon.Reel, lineIndex);
                node.PostStateMachineEvent("default");
                node.PostStateMachineEvent(reelIndex >= 0 ? "anim" : "show");
                _stickyObjects[lineIndex][icon.Reel] = node;
            }

            _stickedIcons.AddRange(icons);
        }
    }
}
