/*
 * Displays spheres, taking how many to show as an int count.
 */
namespace TelmeRia.Slot.Slot.Slot263.Wheel
{
    public interface ISlot263SpheresController
    {
        void ShowSpheres(int count);
    }
}
