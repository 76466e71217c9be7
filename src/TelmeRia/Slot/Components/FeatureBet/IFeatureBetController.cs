/*
 * Exposes the feature bet indicator and shows the selection popup as a cancellable task.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Components.FeatureBet
{
   public interface IFeatureBetController
   {
      IFeatureBetIndicator Indicator { get; }

      Task ShowSelectionPopupAsync(CancellationToken token);
   }
}
