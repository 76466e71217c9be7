/*
 * Describes the current palace chapter: its id, number, name and type, its reward bundle and
 * payment page ids, and CurrentProgress counted against TargetProgress. An unset Type reads as
 * Bonus.
 */
namespace Slots.Common.API.Model.Palace
{
    public class PalaceChapterDataDTO
    {
        public int CurrentProgress { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public int Number { get; set; }
        public int PaymentPageTypeId { get; set; }
        public long RewardBundleId { get; set; }
        public int TargetProgress { get; set; }
        public PalaceChapterType Type { get; set; }
    }
}
