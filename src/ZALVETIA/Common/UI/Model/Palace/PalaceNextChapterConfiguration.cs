/*
 * Copies an upcoming chapter's id, type and reward bundle id from its DTO; PalaceConfiguration
 * builds one per next chapter entry.
 */
using Slots.Common.API.Model.Palace;

namespace ZALVETIA.Common.UI.Model.Palace
{
    public class PalaceNextChapterConfiguration
    {
        public int Id { get; set; }
        public PalaceChapterType Type { get; set; }

        public long RewardBundleId { get; set; }

        public PalaceNextChapterConfiguration(PalaceNextChapterDTO dto)
        {
            Id = dto.Id;
            Type = dto.Type;
            RewardBundleId = dto.RewardBundleId;
        }
    }
}
