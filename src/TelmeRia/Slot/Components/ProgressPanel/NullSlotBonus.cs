using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Components.ProgressPanel
{
    /// <summary>
    /// The bonus of a progress panel that has none: it owns no minigame ids, so no spin is taken for its
    /// restore, and a run plays nothing and wins nothing.
    /// </summary>
    internal class NullSlotBonus : ISlotBonus
    {
        public List<int> BonusIds { get; set; } = new List<int>();

        public void InitializeData(MachineEnvironment machineEnvironment)
        {
        }

        public Task<ProgressBonusResult> Run(SpinResult spinResult)
        {
            return Task.FromResult(new ProgressBonusResult());
        }

        public void UnloadBonus()
        {
        }
    }
}
