/*
 * Adds frames per reel; one parameterless call removes frames.
 */
namespace TelmeRia.Slot.Slot.Slot262.StickyIcons.Frame
{
    internal interface ISlot262FrameController
    {
        void AddFramesForReel(int reel);
        void RemoveFrames();
    }
}
