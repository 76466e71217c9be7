/*
 * A contract for moving icons described by nudging data. A machine environment is bound through
 * Initialize and released through Deinitialize, and the moving process and subscription hooks are
 * used in between.
 */
using TelmeRia.Core;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot124
{
    public interface IIconOperationsComponent
    {
        void Initialize(MachineEnvironment machineEnvironment);

        void StartMovingProcess(IEnumerable<Slot124NudgingData> movableItems);

        void SubscribeCorrectAction(IEnumerable<Slot124NudgingData> movableItems);

        /// <summary>
        /// The callback's parameter types match the awaiter and movableItems arguments, so the same
        /// values can be handed to it.
        /// </summary>
        void SubscribeSlotStopAction(
            Awaiter<bool> awaiter,
            IEnumerable<Slot124NudgingData> movableItems,
            Task task,
            System.Func<Awaiter<bool>, IEnumerable<Slot124NudgingData>, Task> callBack);

        void Deinitialize();
    }
}
