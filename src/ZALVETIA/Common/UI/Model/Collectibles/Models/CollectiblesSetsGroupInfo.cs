/*
 * Immutable record of one collectibles group: its id, how many sets it holds, and whether it is
 * collected.
 */
namespace ZALVETIA.Common.UI.Model.Collectibles.Models
{
    public class CollectiblesSetsGroupInfo
    {
        public int GroupId { get; }
        public int SetsAmount { get; }
        public bool IsCollected { get; }

        /// <summary>
        /// The collected argument becomes IsCollected.
        /// </summary>
        public CollectiblesSetsGroupInfo(int groupId, int setsAmount, bool collected)
        {
            GroupId = groupId;
            SetsAmount = setsAmount;
            IsCollected = collected;
        }
    }
}
