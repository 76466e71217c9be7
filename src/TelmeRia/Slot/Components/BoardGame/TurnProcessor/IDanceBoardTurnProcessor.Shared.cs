/*
 * Disposable processor whose ProcessAsync takes no arguments and yields a TTurnResult
 * asynchronously.
 */
using System;
using System.Threading.Tasks;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Components.BoardGame.TurnProcessor
{
   public interface IDanceBoardTurnProcessor<TTurnResult> : IDisposable 
   {
      Task<TTurnResult> ProcessAsync();
   }
}
