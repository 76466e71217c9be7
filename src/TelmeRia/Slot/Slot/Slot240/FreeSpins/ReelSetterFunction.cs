/*
 * Returns an int icon id for a given reel and line.
 */
namespace TelmeRia.Slot.Slot.Slot240.FreeSpins {
    public delegate int ReelSetterFunction(int reel, int line);
}
