/*
 * Carries back to the caller which action the album-complete popup closed with.
 */
namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.AlbumCompletePopup
{
    public class AlbumCompletePopupCloseResult
    {
        public AlbumCompleteAction CompleteActionType { get; set; }
    }
}
