/*
 * Exposes a single flag telling whether denomination is enabled.
 */
namespace TelmeRia.Slot.Slot.Slot268.Jackpot.Denomination
{
    public interface IDenominationController
    {
        bool IsDenominationEnabled { get; }
    }
}
