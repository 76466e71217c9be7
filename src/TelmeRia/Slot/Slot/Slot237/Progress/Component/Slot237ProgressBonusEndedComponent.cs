/*
 * Adds the bonus win to the free-spins total of the current spin response when a bonus ends just
 * as a free-spins run has run out.
 */
namespace TelmeRia.Slot.Slot.Slot237.Progress.Component {
    using Slots.Common;
    using Components;
    using Core.ReelNetAPI;
    using Shared.Slot.Events;

    /// <summary>
    /// Реагирование клиента на событие завершения бонуса
    /// </summary>
    public class Slot237ProgressBonusEndedComponent : ListenerSlotComponent, IListener<SlotEvents.BonusEnded> {
        private readonly IResponseProvider<SpinResponse> _spinResponseProvider;

        public Slot237ProgressBonusEndedComponent(IResponseProvider<SpinResponse> spinResponseProvider) {
            _spinResponseProvider = spinResponseProvider;
        }

        public void Handle(SlotEvents.BonusEnded message) {
            // Both checks must hold. A null Previous makes the comparison false, so nothing
            // changes. For example, 3 then 0 free spins with WinAmount 500 raises FreeSpinsAmount
            // by 500.
            if (_spinResponseProvider.Previous?.FreeSpins.Count > 0 && _spinResponseProvider.Current.FreeSpins.Count == 0) {
                _spinResponseProvider.Current.FreeSpinsAmount += message.WinAmount;
            }
        }
    }
}
