/*
 * Read-only geometry for a walk area: left and right spawn positions, a character template
 * rectangle, and integer heights, layer distances and border shifts.
 */
using Monosyne;

namespace ZALVETIA.Common.UI.UserInterface.Palace
{
    public interface IBorderWalkArea
    {
        Vector2D LeftSpawnPosition { get; }
        Vector2D RightSpawnPosition { get; }
        Rectangle CharacterTemplateRectangle { get; }
        int RoomHeight { get; }
        int DistanceBetweenTogaLayers { get; }
        int SpecialItemsLayerHeight { get; }
        int ShiftFromLeftBorder { get; }
        int ShiftFromRightBorder { get; }
    }
}
