/*
 * Progress panel view that also accepts a bonus-finished update with value, size, coins and icons.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Slot.Components.ProgressPanel
{
   internal interface IProgressPanelViewWithBonus : IProgressPanelView
   {
      void BonusFinished(int value, int size, double coins, List<IconIndex> icons);
   }
}
