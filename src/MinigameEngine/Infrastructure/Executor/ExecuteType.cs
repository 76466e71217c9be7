/*
 * Enumerates the executor kinds an IExecuteContainer reports through its Type, covering states,
 * sound, component, counter, movement and rotation actions, and transitions.
 */
namespace MinigameEngine.Infrastructure.Executor
{
    public enum ExecuteType
    {
        State,
        DynamicAction,
        EmptyAction,
        PropertyAction,
        ComponentAction,
        ButtonComponentAction,
        Sound,
        AddComponentAction,
        RemoveComponentAction,
        IncrementAction,
        CounterAction,
        MoveElementAction,
        RotateElementAction,
        ComponentTransition
    }
}
