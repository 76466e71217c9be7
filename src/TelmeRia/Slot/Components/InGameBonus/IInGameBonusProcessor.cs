/*
 * Async bonus processor with start and end steps around ProcessNextAsync, which turns a
 * reference-type item into a result.
 */
using System.Threading.Tasks;

namespace TelmeRia.Slot.Components.InGameBonus
{
   public interface IInGameBonusProcessor<in TProcessItem, TProcessItemResult> where TProcessItem : class
   {
      Task StartAsync();

      Task<TProcessItemResult> ProcessNextAsync(TProcessItem item);

      Task EndAsync();
   }
}
