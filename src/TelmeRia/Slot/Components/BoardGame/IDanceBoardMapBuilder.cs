/*
 * Produces the board's map controller through its single Build method.
 */
namespace TelmeRia.Slot.Components.BoardGame
{
   public interface IDanceBoardMapBuilder
   {
      IDanceBoardMapController Build();
   }
}
