using System;

namespace Slots.Common.Utils
{
    /// <summary>
    /// A countdown driven by its owner's Update calls: each update reads the time left and shows it,
    /// and once no time is left calls the completion action instead, on every update after that.
    /// Owners stop updating it when it completes.
    /// </summary>
    public class Countdown
    {
        private readonly Func<TimeSpan> _getTimeLeft;
        private readonly Action<TimeSpan> _onUpdate;
        private readonly Action _onCompleted;

        public Countdown(Func<TimeSpan> getTimeLeft, Action<TimeSpan> onUpdate, Action onCompleted)
        {
            _getTimeLeft = getTimeLeft;
            _onUpdate = onUpdate;
            _onCompleted = onCompleted;
        }

        public void Update()
        {
            var timeLeft = _getTimeLeft();
            if (timeLeft > TimeSpan.Zero)
            {
                _onUpdate(timeLeft);
            }
            else
            {
                _onCompleted();
            }
        }
    }
}
