// Stand-in for the engine's Monosyne.Fsm.BaseStateExtension: sends a state machine an event by name (the form the
// game calls as a static method, also by name through a using static: so it is not an extension).
using Monosyne.Events;

namespace Monosyne.Fsm
{
    public static class BaseStateExtension
    {
        public static void SendEvent(BaseState stateMachine, string eventName)
        {
            stateMachine.SendEvent(new ParamEvent<string>(eventName));
        }
    }
}
