/*
 * Holds a locked flag and raises StateChanged with the new value on every SetLocked call, even
 * when the value is unchanged.
 */
using System;

namespace TelmeRia.Slot.Slot.Slot263.Footer
{
    public class FooterLockerBridge
    {
        public event Action<bool> StateChanged;
        public bool IsLocked { get; private set; }

        public void SetLocked(bool locked)
        {
            IsLocked = locked;
            StateChanged?.Invoke(locked);
        }
    }
}
