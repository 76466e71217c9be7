/*
 * Simulates pointer gestures by feeding synthetic Touch events straight into the game's touch
 * panel. Each gesture sends a down event, then for Drag and Swipe a move to the end point, then an
 * up event. Every event uses the same constructor arguments apart from position and timestamp.
 * Drag and LongTap await Task.Delay between events, so real time passes between them. Swipe and
 * Tap send their events back to back with no delay.
 */
namespace AutomationApi.Wrapper
{
    using System;
    using System.Threading.Tasks;
    using Monosyne;
    using Monosyne.Input;

    internal class GestureSimulator
    {
        private const int DragDelay = 250; // in ms
        private const int LongTapDelay = 1000; // in ms 

        /// <summary>
        /// A DateTime tick is 100 ns, so multiplying by 1/10000 turns ticks into milliseconds for
        /// the touch timestamp; for example, 20,000 ticks become 2 ms.
        /// </summary>
        private const double MillisecondsPerTick = 1.0/TimeSpan.TicksPerMillisecond;

        private readonly ITouchPanel _touchPanel;

        public GestureSimulator(ITouchPanel touchPanel)
        {
            _touchPanel = touchPanel;
        }

        public async Task Drag(Point down, Point up)
        {
            var downTouch = new Touch(
                TouchDeviceType.Pointer,
                true,
                0,
                down,
                (long) (DateTime.UtcNow.Ticks*MillisecondsPerTick));

            _touchPanel.DoDown(downTouch);
            // The move is created after this wait, so its timestamp is at least 250 ms later than
            // the down event's.
            await Task.Delay(DragDelay);

            var moveTouch = new Touch(
                TouchDeviceType.Pointer,
                true,
                0,
                up,
                (long) (DateTime.UtcNow.Ticks*MillisecondsPerTick));
            // DoMove and DoUp receive the original down touch alongside the new one, here and in
            // every gesture below.
            _touchPanel.DoMove(downTouch, moveTouch);
            await Task.Delay(DragDelay);

            var upTouch = new Touch(
                TouchDeviceType.Pointer,
                true,
                0,
                up,
                (long) (DateTime.UtcNow.Ticks*MillisecondsPerTick));
            _touchPanel.DoUp(downTouch, upTouch);
        }

        public async Task LongTap(Point down, Point up)
        {
            var downTouch = new Touch(
                TouchDeviceType.Pointer,
                true,
                0,
                down,
                (long) (DateTime.UtcNow.Ticks*MillisecondsPerTick));
            _touchPanel.DoDown(downTouch);
            // Holding for 1000 ms between down and up is the only difference from Tap.
            await Task.Delay(LongTapDelay);

            var upTouch = new Touch(
                TouchDeviceType.Pointer,
                true,
                0,
                up,
                (long) (DateTime.UtcNow.Ticks*MillisecondsPerTick));
            _touchPanel.DoUp(downTouch, upTouch);
        }

        /// <summary>
        /// Returns an already completed task. The three events are created within moments of each
        /// other, so their timestamps are nearly equal.
        /// </summary>
        public Task Swipe(Point down, Point up)
        {
            var downTouch = new Touch(
                TouchDeviceType.Pointer,
                true,
                0,
                down,
                (long) (DateTime.UtcNow.Ticks*MillisecondsPerTick));
            _touchPanel.DoDown(downTouch);

            var moveTouch = new Touch(
                TouchDeviceType.Pointer,
                true,
                0,
                up,
                (long) (DateTime.UtcNow.Ticks*MillisecondsPerTick));
            _touchPanel.DoMove(downTouch, moveTouch);

            var upTouch = new Touch(
                TouchDeviceType.Pointer,
                true,
                0,
                up,
                (long) (DateTime.UtcNow.Ticks*MillisecondsPerTick));
            _touchPanel.DoUp(downTouch, upTouch);

            return Task.CompletedTask;
        }

        /// <summary>
        /// Synchronous. Its caller in the wrapper passes the same point as both down and up.
        /// </summary>
        public void Tap(Point down, Point up)
        {
            var downTouch = new Touch(
                TouchDeviceType.Pointer,
                true,
                0,
                down,
                (long) (DateTime.UtcNow.Ticks*MillisecondsPerTick));
            _touchPanel.DoDown(downTouch);

            var upTouch = new Touch(
                TouchDeviceType.Pointer,
                true,
                0,
                up,
                (long) (DateTime.UtcNow.Ticks*MillisecondsPerTick));
            _touchPanel.DoUp(downTouch, upTouch);
        }
    }
}
