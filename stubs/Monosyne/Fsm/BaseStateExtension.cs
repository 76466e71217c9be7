// Stand-in for the engine's Monosyne.Fsm.BaseStateExtension: sends a state machine an event by name (the form the
// game calls as a static method).
using Monosyne.Events;

namespace Monosyne.Fsm
{
    public static class BaseStateExtension
    {
        public static void SendEvent(this BaseState stateMachine, string eventName)
        {
            stateMachine.SendEvent(new ParamEvent<string>(eventName));
        }
    }
}
