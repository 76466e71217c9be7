/*
 * Badge states for the album button, with explicit int values from 0 (None) to 6.
 */
namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon
{
    public enum AlbumButtonBadge
    {
        None = 0,
        Loading = 1,
        Maintenance = 2,
        ReadyToConvert = 3,
        ReadyToShop = 4,
        New = 5,
        Locked = 6
    }
}
