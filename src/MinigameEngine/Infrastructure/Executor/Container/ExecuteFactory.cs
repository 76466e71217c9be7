/*
 * Maps each execute type to a new container instance. The instance holds only its constructor
 * defaults until Load reads its attributes.
 */
using System;

namespace MinigameEngine.Infrastructure.Executor.Container
{
    public static class ExecuteFactory
    {
        public static IExecuteContainer CreateContainer(ExecuteType type)
        {
            switch (type)
            {
                case ExecuteType.EmptyAction:
                    return new EmptyActionExecuteContainer();

                case ExecuteType.ComponentAction:
                    return new ComponentExecuteContainer();

                case ExecuteType.IncrementAction:
	            // CounterAction builds the same container as IncrementAction, and its Type then
	            // reads IncrementAction.
	            case ExecuteType.CounterAction:
                    return new CounterTextExecuteContainer();

                case ExecuteType.MoveElementAction:
                    return new MoveExecuteContainer();

                case ExecuteType.DynamicAction:
                    return new DynamicExecuteContainer();

	            // Sound gets an empty action container whose Type reports EmptyAction, not Sound.
	            case ExecuteType.Sound:
		            return new EmptyActionExecuteContainer();

                case ExecuteType.AddComponentAction:
                    return new AddElementExecuteContainer();

                case ExecuteType.RemoveComponentAction:
                    return new RemoveElementExecuteContainer();

				case ExecuteType.RotateElementAction:
					return new RotateExecuteContainer();

                case ExecuteType.ComponentTransition:
                    return new ComponentTransitionExecuteContainer();
            }

            // Any type without a case above throws ArgumentOutOfRangeException.
            throw new ArgumentOutOfRangeException("type");
        }
    }
}
