/*
 * Holds a single constant, the default multiplier id.
 */
namespace TelmeRia.Slot.Slot.Slot213
{
    public class Slot213Constants
    {
        public const int DefaultMultiplierId = 1;
    }
}
