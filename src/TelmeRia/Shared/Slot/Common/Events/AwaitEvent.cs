using System.Threading.Tasks;

namespace TelmeRia.Shared.Slot.Common.Events
{
    /// <summary>
    /// A message its sender waits on: the handler that takes care of it calls Release when it is
    /// done, which ends Task. A message no handler releases is waited on for ever.
    /// </summary>
    public class AwaitEvent
    {
        private readonly TaskCompletionSource<bool> _completion = new TaskCompletionSource<bool>();

        public Task Task => _completion.Task;

        public void Release()
        {
            _completion.TrySetResult(true);
        }
    }
}
