using System;

namespace Slots.Common.Helpers
{
    /// <summary>
    /// A counted hold: the first Hold runs the hold action and the Release that frees the last hold
    /// runs the release action (Slot280SelectGameController disables its button while idle is left
    /// or auto-spin runs, and enables it when both are over).
    /// </summary>
    public class HoldAction
    {
        private readonly Action _onHold;
        private readonly Action _onRelease;
        private int _holds;

        public HoldAction(Action onHold, Action onRelease)
        {
            _onHold = onHold;
            _onRelease = onRelease;
        }

        public void Hold()
        {
            if (_holds++ == 0)
            {
                _onHold();
            }
        }

        public void Release()
        {
            if (_holds == 0)
            {
                return;
            }
            if (--_holds == 0)
            {
                _onRelease();
            }
        }
    }
}
