/*
 * Obsolete runner contract taking a boolean awaiter; its attribute points to state machine
 * transitions instead.
 */
using TelmeRia.Core;
using System;

namespace TelmeRia.Slot.Components
{
    [Obsolete("Don't use this interface, use state machine transitions")]
    public interface IRunnerComponent
    {
        void Run(Awaiter<bool> awaiter);
    }
}
