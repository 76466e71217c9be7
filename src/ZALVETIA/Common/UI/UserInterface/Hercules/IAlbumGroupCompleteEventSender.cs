/*
 * Exposes a popup content container and an event for swapping pages.
 */
namespace ZALVETIA.Common.UI.UserInterface.Hercules
{
    public interface IAlbumGroupCompleteEventSender
    {
        Monosyne.Scene.V3.ContainerNode GetPopupContent { get; }
        event System.Action SwapPagesEvent;
    }
}
