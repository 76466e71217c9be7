using System;
using System.Threading.Tasks;

namespace Slots.Common.BlockingAction
{
    /// <summary>
    /// A piece of work that runs alone: the blocking action queue starts the next one only after it ends.
    /// </summary>
    public class BlockingActionCommand
    {
        private readonly Func<Task> _action;

        public BlockingActionCommand(Func<Task> action, BlockingActionCommandType commandType = BlockingActionCommandType.Default,
            bool isUnique = false)
        {
            _action = action;
            CommandType = commandType;
            IsUnique = isUnique;
        }

        public BlockingActionCommandType CommandType { get; }

        /// <summary>
        /// A unique command is dropped when one of its type is already waiting or running.
        /// </summary>
        public bool IsUnique { get; }

        public Task ExecuteAsync() => _action();
    }
}
