/*
 * An empty type with no members, so any instance a section holds carries no data.
 */
namespace Slots.Common.API.Model.Palace
{
    public class PalaceSectionState
    {
    }
}
