/*
 * Wraps the list of story videos in one response.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Collectibles
{
    public class StoryInfoResponse
    {
        public List<StoryVideoInfo> StoryInfo { get; set; }
    }
}
