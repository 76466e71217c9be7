/*
 * Refreshes the fake reels through a single parameterless call.
 */
namespace TelmeRia.Shared.Slot.FakeReels
{ 
    public interface IFakeReelsController
    {
        void UpdateFakeReels();
    }
}
