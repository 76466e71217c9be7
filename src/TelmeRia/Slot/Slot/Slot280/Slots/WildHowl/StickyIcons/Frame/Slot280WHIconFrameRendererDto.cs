/*
 * Immutable settings for one frame renderer: the reel engine it draws on, the icon id drawn as the
 * frame, and the icon ids that get framed.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot280.Slots.WildHowl.StickyIcons.Frame
{
    internal class Slot280WHIconFrameRendererDto
    {

        public int EngineIndex { get; }
        public int FrameIconId { get; }
        public IList<int> IconsIds { get; }

        public Slot280WHIconFrameRendererDto(int engineIndex, int frameIconId, IList<int> iconsIds)
        {
            EngineIndex = engineIndex;
            FrameIconId = frameIconId;
            IconsIds = iconsIds;
        }
    }
}
