/*
 * Turns a server story response into a list of story video items, one per entry, keeping the text
 * and image fields as given. A null response leaves the list empty.
 */
using System.Collections.Generic;
using Slots.Common.API.Model.Collectibles;

namespace ZALVETIA.Common.Model.Collectibles.Models
{
    public class StoryInfo
    {
        private const string VideoFileExtension = ".bik";
        public readonly List<StoryInfoItem> StoryInfoItems = new List<StoryInfoItem>();

        public StoryInfo(StoryInfoResponse response = null)
        {
            if (response == null)
            {
                return;
            }

            foreach (StoryVideoInfo info in response.StoryInfo)
            {
                StoryInfoItems.Add(new StoryInfoItem
                {
                    Id = info.Id,
                    Description = info.Description,
                    VideoUrl = info.VideoUrl + VideoFileExtension,
                    ThumbnailUrl = info.ThumbnailUrl,
                    PreviewUrl = info.PreviewUrl
                });
            }
        }
    }

    public class StoryInfoItem
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public string VideoUrl { get; set; }
        public string ThumbnailUrl { get; set; }
        public string PreviewUrl { get; set; }
    }
}
