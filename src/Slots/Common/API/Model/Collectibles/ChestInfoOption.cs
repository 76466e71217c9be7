/*
 * Pairs a chest's description with its option, which holds the coin reward.
 */
namespace Slots.Common.API.Model.Collectibles
{
    public class ChestInfoOption
    {
        public ChestInfo ChestInfo { get; set; }
        public ChestOption ChestOption { get; set; }
    }
}
