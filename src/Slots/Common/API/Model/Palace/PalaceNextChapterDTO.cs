/*
 * Holds an upcoming chapter's id, type and reward bundle id.
 */
namespace Slots.Common.API.Model.Palace
{
    public class PalaceNextChapterDTO
    {
        public int Id { get; set; }
        public long RewardBundleId { get; set; }
        public PalaceChapterType Type { get; set; }
    }
}
