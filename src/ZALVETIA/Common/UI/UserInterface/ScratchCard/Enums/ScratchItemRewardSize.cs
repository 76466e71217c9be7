/*
 * Three scratch reward sizes, from Small as 0 through Big as 2.
 */
namespace ZALVETIA.Common.UI.UserInterface.ScratchCard.Enums
{
    public enum ScratchItemRewardSize
    {
        Small = 0,
        Middle = 1,
        Big = 2
    }
}
