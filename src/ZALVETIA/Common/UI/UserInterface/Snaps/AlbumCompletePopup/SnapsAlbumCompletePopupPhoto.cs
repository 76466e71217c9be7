using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.Snaps.AlbumCompletePopup
{
    /// <summary>
    /// One photo holder of the album complete popup: where the snap's photo goes and its frame.
    /// </summary>
    public class SnapsAlbumCompletePopupPhoto
    {
        public SnapsAlbumCompletePopupPhoto(ContainerNode photo, ContainerNode frame)
        {
            Photo = photo;
            Frame = frame;
        }

        public ContainerNode Photo { get; }

        public ContainerNode Frame { get; }
    }
}
