using System.Threading.Tasks;

namespace TelmeRia.Slot.SlotCommon.Slot166
{
    /// <summary>
    /// Asks which jackpot tier the prize Prize belongs to: the listener sets Index and calls Release,
    /// which completes Task.
    /// </summary>
    public class Slot166GetJackpotIndexEvent
    {
        private readonly TaskCompletionSource<bool> _tcs = new TaskCompletionSource<bool>();

        public double Prize { get; }

        public int Index { get; set; }

        public Task Task => _tcs.Task;

        public Slot166GetJackpotIndexEvent(double prize)
        {
            Prize = prize;
        }

        public void Release()
        {
            _tcs.TrySetResult(true);
        }
    }
}
