/*
 * Disposable board controller that applies a model asynchronously; the model type is contravariant
 * and cancellation defaults to none.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Components.BoardGame
{
   public interface IDanceBoardController<in TModel> : IDisposable
   {
      Task UpdateAsync(TModel model, CancellationToken cancellationToken = default(CancellationToken));
   }
}
