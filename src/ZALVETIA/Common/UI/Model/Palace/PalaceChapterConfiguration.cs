/*
 * Copies a chapter data transfer object into a settable UI model of chapter identity, type,
 * progress and reward bundle.
 */
using Slots.Common.API.Model.Palace;

namespace ZALVETIA.Common.UI.Model.Palace
{
    public class PalaceChapterConfiguration
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Number { get; set; }
        public PalaceChapterType Type { get; set; }
        /// <summary>
        /// PalaceConfiguration treats the palace as completed only when this value equals
        /// TargetProgress.
        /// </summary>
        public int CurrentProgress { get; set; }
        public int TargetProgress { get; set; }
        public long RewardBundleId { get; set; }

        public int PaymentPageType { get; set; }

        public PalaceChapterConfiguration(PalaceChapterDataDTO dto)
        {
            Id = dto.Id;
            Name = dto.Name;
            Number = dto.Number;
            Type = dto.Type;
            CurrentProgress = dto.CurrentProgress;
            TargetProgress = dto.TargetProgress;
            RewardBundleId = dto.RewardBundleId;
            // The DTO field PaymentPageTypeId feeds PaymentPageType, the one property whose name
            // differs from its source.
            PaymentPageType = dto.PaymentPageTypeId;
        }
    }
}
