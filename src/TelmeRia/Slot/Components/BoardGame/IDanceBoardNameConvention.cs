/*
 * String patterns and names for board point pivots and tiles, the character, the root board and an
 * upgrade suffix.
 */
namespace TelmeRia.Slot.Components.BoardGame
{
   public interface IDanceBoardNameConvention
   {
      string PointPivotNamePattern { get; }
      string PointTileNamePattern { get; }

      string CharacterNamePattern { get; }

      string RootBoardName { get; }

      string UpgradeSuffix { get; }

   }
}
