/*
 * Choices for the album complete popup: collect alone, or collect plus a follow-up.
 */
namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.AlbumCompletePopup
{
    public enum AlbumCompleteAction
    {
        Collect,
        CollectAndSpin,
        CollectAndRecomplete,
    }
}
