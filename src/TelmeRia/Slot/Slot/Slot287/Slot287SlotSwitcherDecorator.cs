/*
 * Forwards every IActionSlotSwitcher member to an inner switcher supplied by SetSwitcher. Until
 * SetSwitcher runs, any forwarding member throws NullReferenceException.
 */
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using Monosyne.Actions.Interval;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot287
{
    internal class Slot287SlotSwitcherDecorator : IActionSlotSwitcher
    {
        private IActionSlotSwitcher _switcher;

        public int CurrentMode => _switcher.CurrentMode;

        /// <summary>
        /// Can be called again; later calls go to the newest switcher.
        /// </summary>
        public void SetSwitcher(IActionSlotSwitcher switcher)
        {
            _switcher = switcher;
        }

        public void Switch(int mode)
        {
            _switcher.Switch(mode);
        }

        public Task SwitchAsync(int mode, CancellationToken token)
        {
            return _switcher.SwitchAsync(mode, token);
        }

        public AbstractIntervalAction GetSwitchAction(int mode)
        {
            return _switcher.GetSwitchAction(mode);
        }
    }
}
