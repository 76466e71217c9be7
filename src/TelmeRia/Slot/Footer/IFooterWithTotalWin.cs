/*
 * Footer with a total win text component, a free spins text toggle and a win setter whose free
 * spins amount defaults to zero.
 */
using Monosyne.Components;

namespace TelmeRia.Slot.Footer
{
   public interface IFooterWithTotalWin
   {
      GameComponent TotalWinText { get; }

      void SetActiveFreeSpinsTexts(bool enable);

      void SetWin(long winAmount, long freeSpinsAmount = 0);
   }
}
