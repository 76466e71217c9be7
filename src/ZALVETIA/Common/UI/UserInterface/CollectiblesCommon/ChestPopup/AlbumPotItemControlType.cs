/*
 * Kinds of item control used in the album pot within the chest popup namespace.
 */
namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.ChestPopup
{
    public enum AlbumPotItemControlType
    {
        CommonItem,
        StarConverter,
        PowerItem,
        SpecialItem
    }
}
