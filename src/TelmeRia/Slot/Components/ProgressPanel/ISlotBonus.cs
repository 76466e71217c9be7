/*
 * A bonus tied to a list of bonus ids: initialized with the machine environment, run for a spin
 * result to yield a ProgressBonusResult asynchronously, and unloadable.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Components.ProgressPanel
{
   internal interface ISlotBonus
   {
      List<int> BonusIds { get;  }

      void InitializeData(MachineEnvironment machineEnvironment);

      Task<ProgressBonusResult> Run(SpinResult spinResult);

      void UnloadBonus();
   }
}
