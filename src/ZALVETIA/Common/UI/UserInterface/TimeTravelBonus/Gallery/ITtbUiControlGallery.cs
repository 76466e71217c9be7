/*
 * Fluent contract for a gallery item: each With method returns an ITtbUiControlGallery, so
 * description, rarity and title calls can be chained.
 */
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.TimeTravelBonus.Gallery
{
    public interface ITtbUiControlGallery
    {
        ContainerNode ImagePlaceholder { get; }
        ITtbUiControlGallery WithDescription(string description);
        ITtbUiControlGallery WithRarityLevel(int rarityLevel);
        ITtbUiControlGallery WithTitle(string title);
    }
}
