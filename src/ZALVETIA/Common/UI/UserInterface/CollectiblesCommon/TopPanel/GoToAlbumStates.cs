/*
 * Two targets for going to the album: Album or Group.
 */
namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.TopPanel
{
    public enum GoToAlbumStates
    {
        Album, 
        Group
    }
}
