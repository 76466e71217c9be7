/*
 * Placeholder container nodes for a dynamic-assets recompletion popup: one for the background, and
 * separate button and button-background slots for Not Now and Let's Go.
 */
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.RecompletionPopup
{
    public interface IDynamicAssetsAlbumRecompletionPopup
    {
        ContainerNode BackgroundPlaceHolder { get; }
        ContainerNode NotNowButtonBackgroundPlaceholder { get; }
        ContainerNode NotNowButtonPlaceholder { get; }
        ContainerNode LetsGoButtonBackgroundPlaceholder { get; }
        ContainerNode LetsGoButtonPlaceholder { get; }
    }
}
