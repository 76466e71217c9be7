// Stand-in for the engine's Monosyne.Ext.Exceptions.StateNotFoundException: a state machine has no state of the id.
using System;

namespace Monosyne.Ext.Exceptions
{
    public class StateNotFoundException : Exception
    {
        public StateNotFoundException(string message) : base(message)
        {
        }
    }
}
