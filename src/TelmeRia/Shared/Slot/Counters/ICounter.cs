/*
 * Describes a long-valued counter that can be set, shown and hidden.
 */
namespace TelmeRia.Shared.Slot.Counters
{
    public interface ICounter
    {
        long CurrentValue { get; }
        
        void SetCount(long value);

        void Show();

        void Hide();
    }
}
