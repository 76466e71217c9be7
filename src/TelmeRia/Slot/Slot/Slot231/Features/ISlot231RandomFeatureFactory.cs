/*
 * Creates a random feature processor for an integer free spins mode.
 */
namespace TelmeRia.Slot.Slot.Slot231.Features {
    public interface ISlot231RandomFeatureFactory {
        ISlot231RandomFeatureProcessor Create(int freeSpinsMode);
    }
}
