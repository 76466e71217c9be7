using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine.Features
{
    /// <summary>
    /// One fall of the "FALLEN_ICONS_FEATURE": the reels before it, the icon removed from the top of
    /// each reel, and the icons that move, as flat source position to flat target position.
    /// </summary>
    public class FallenIconsItemMessage
    {
        public List<List<int>> ViewReels { get; set; }
        public List<int> RemovedIcons { get; set; } = new List<int>();
        public Dictionary<int, int> MovedIcons { get; set; } = new Dictionary<int, int>();
    }
}
