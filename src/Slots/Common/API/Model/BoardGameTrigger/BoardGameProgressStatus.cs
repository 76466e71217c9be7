/*
 * The two progress states of a board game: Claimed is 0 and Completed is 1.
 */
namespace Slots.Common.API.Model.BoardGameTrigger
{
    public enum BoardGameProgressStatus
    {
        Claimed,
        Completed,
    }
}
