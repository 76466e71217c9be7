/*
 * Maps a card package type id to its name.
 */
namespace Slots.Common.API.Model.Collectibles.CardPackages
{
    public class CardPackageTypeInfo
    {
        public string Name { get; set; }
        public int TypeId { get; set; }
    }
}
