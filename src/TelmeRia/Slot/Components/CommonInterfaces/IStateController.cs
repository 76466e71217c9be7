/*
 * Tracks a current and a previous set of items behind a settable active flag; new items arrive
 * through a cancellable UpdateAsync, and Reset takes no arguments.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Components.CommonInterfaces
{
   public interface IStateController<TItem>
   {
      bool IsActive { get; set; }

      IList<TItem> CurrentSet { get; }

      IList<TItem> PreviousSet { get; }

      Task UpdateAsync(IList<TItem> items, CancellationToken token);

      void Reset();
   }
}
