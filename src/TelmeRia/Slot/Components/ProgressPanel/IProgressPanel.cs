/*
 * Progress panel driven by spins: initialized with the progressive state and machine environment,
 * it turns a spin result and state into a ProgressResult asynchronously, and supports locking,
 * skipping animation and resetting to a size.
 */
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Components.ProgressPanel
{
   internal interface IProgressPanel
   {
      void Initialize(ProgressiveState progressiveState, MachineEnvironment machineEnvironment);

      Task<ProgressResult> UpdateProgressAsync(SpinResult spinResult, ProgressiveState progressiveState);

      void SetLock(bool value);

      void SkipAnimation();

      void Reset(int size);
   }
}
