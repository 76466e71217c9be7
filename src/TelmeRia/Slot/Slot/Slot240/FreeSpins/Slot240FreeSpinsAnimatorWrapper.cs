/*
 * Animator subclass that wraps the on/off methods and the two async methods so that
 * OperationCanceledException does not escape them. The async versions await the base task inside a
 * try block. A cancellation at any await therefore completes the returned task normally instead of
 * faulting it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot240.FreeSpins
{
    public class Slot240FreeSpinsAnimatorWrapper : Slot240FreeSpinsAnimator
    {
        public override void TurnOnFreeSpins()
        {
            SafeCancelation(base.TurnOnFreeSpins);
        }

        public override void TurnOffFreeSpins()
        {
            SafeCancelation(base.TurnOffFreeSpins);
        }

        public override Task UpdateFreeSpinsCountAsync(int count, int row)
        {
            return SafeCancelationAsync(() => base.UpdateFreeSpinsCountAsync(count, row));
        }

        public override Task SetSymbolStatesAsync(IList<bool> isActive)
        {
            return SafeCancelationAsync(() => base.SetSymbolStatesAsync(isActive));
        }

        /// <summary>
        /// Catches only what the invoke throws synchronously; the base on/off methods already catch
        /// their own cancelled waits.
        /// </summary>
        void SafeCancelation(Action action)
        {
            try
            {
                action.Invoke();
            }
            catch (OperationCanceledException)
            {
            }
        }
        
        async Task SafeCancelationAsync(Func<Task> func)
        {
            try
            {
                await func.Invoke();
            }
            catch (OperationCanceledException)
            {
            }
        }
    }
}
