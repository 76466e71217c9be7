namespace ZALVETIA.Common.UI.Model.Collectibles.Models.Cards
{
    /// <summary>
    /// One card of a group, as AlbumItemPickerPopupBase's pickers show it; no part reads its fields.
    /// </summary>
    public class GroupCardModel
    {
    }
}
