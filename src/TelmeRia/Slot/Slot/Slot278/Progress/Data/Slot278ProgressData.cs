/*
 * Immutable progress snapshot holding Value out of Size, with an IsNew flag that the provider sets
 * when the value fell.
 */
namespace TelmeRia.Slot.Slot.Slot278.Progress.Data
{
    public class Slot278ProgressData
    {
        public int Value { get; }
        public int Size { get; }
        public bool IsNew { get; }
        
        public Slot278ProgressData(int value, int size, bool isNew)
        {
            Value = value;
            Size = size;
            IsNew = isNew;
        }
    }
}
