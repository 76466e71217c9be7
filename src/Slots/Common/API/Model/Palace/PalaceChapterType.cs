/*
 * Lists chapter kinds; Bonus is 0, so an unset value reads as Bonus.
 */
namespace Slots.Common.API.Model.Palace
{
    public enum PalaceChapterType
    {
        Bonus,
        Regular,
    }
}
