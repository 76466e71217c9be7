/*
 * Five egg colors numbered 0 to 4 in order, with Blue as the default.
 */
namespace TelmeRia.Slot.Slot.Slot218.DataProvider {
    public enum ColoredEggsEnum {
        Blue,
        Green,
        Pink,
        Red,
        Purple
    }
}
