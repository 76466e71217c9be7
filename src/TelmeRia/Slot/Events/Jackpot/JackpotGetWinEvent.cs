using System.Threading.Tasks;

namespace TelmeRia.Slot.Events.Jackpot
{
    /// <summary>
    /// Asks for the prize won with the jackpot token Token: the listener sets Prize and calls Release,
    /// which completes Task.
    /// </summary>
    public class JackpotGetWinEvent
    {
        private readonly TaskCompletionSource<bool> _tcs = new TaskCompletionSource<bool>();

        public string Token { get; }

        public double Prize { get; set; }

        public Task Task => _tcs.Task;

        public JackpotGetWinEvent(string token)
        {
            Token = token;
        }

        public void Release()
        {
            _tcs.TrySetResult(true);
        }
    }
}
