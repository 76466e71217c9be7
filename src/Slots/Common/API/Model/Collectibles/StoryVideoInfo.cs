/*
 * One story video: its id, its description, and URLs for the video, its preview and its thumbnail.
 */
namespace Slots.Common.API.Model.Collectibles
{
    public class StoryVideoInfo
    {
        public string Description { get; set; }
        public int Id { get; set; }
        public string PreviewUrl { get; set; }
        public string ThumbnailUrl { get; set; }
        public string VideoUrl { get; set; }
    }
}
