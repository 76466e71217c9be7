/*
 * Gives read-only access to one container placeholder for the album background.
 */
using ZALVETIA.Common.UI.UserInterface.Odysseus.GroupPages;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace ZALVETIA.Common.UI.UserInterface.Odysseus
{
    public interface IAlbumDynamicBackgroundHolder
    {
        ContainerNode BackgroundPlaceHolder { get; }
    }
}
