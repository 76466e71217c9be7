/*
 * Event message carrying the story data for a story video popup.
 */
using ZALVETIA.Common.Model.Collectibles.Models;

namespace ZALVETIA.Common.Model.Collectibles
{
    public class ShowStoryVideoPopupEvent
    {
        public StoryInfo StoryInfo { get; set; }
    }
}
