/*
 * Event message carrying the URL of a single video to show in a popup.
 */
namespace ZALVETIA.Common.Model.Collectibles
{
    public class ShowVideoPopupEvent
    {
        public string VideoUrl { get; }

        public ShowVideoPopupEvent(string videoUrl) => 
            VideoUrl = videoUrl;
    }
}
