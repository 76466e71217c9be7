/*
 * Both request methods pass straight through to the slot request facade that MachineEnvironment
 * holds at the moment of the call. The component keeps no reference of its own, so a facade
 * replaced in the environment is used by the next call.
 */
using Slots.Common.Machines;
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    /// <summary>
    /// Gives the machine's request facade, through which the spin requests are made.
    /// </summary>
    public class SpinRequestDecoratorComponent : EnvironmentComponent, ISlotRequestFacade
    {
        public Task<T> CallAndRepeatWhileFails<T>(Func<Task<T>> request, CancellationToken cancellationToken) =>
            MachineEnvironment.SlotRequestFacade.CallAndRepeatWhileFails(request, cancellationToken);

        public Task<T> SafeCall<T>(Func<Task<T>> request, CancellationToken cancellationToken) =>
            MachineEnvironment.SlotRequestFacade.SafeCall(request, cancellationToken);
    }
}
