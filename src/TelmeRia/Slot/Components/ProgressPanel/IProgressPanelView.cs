/*
 * View side of the progress panel: set up from parameters, shows an initial value, size and coins,
 * and increments them asynchronously with icon indices; also toggles activity and skips.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Slot.Components.ProgressPanel
{
   internal interface IProgressPanelView
   {
      void Initialize(ProgressPanelViewParameters parameters);

      void InitProgress(int value, int size, double coins);

      Task IncrementProgress(int value, int size, double coins, List<IconIndex> icons);

      void SetActive(bool isEnable);

      void Skip();
   }
}
