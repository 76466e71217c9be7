using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Common.SuperStack
{
    /// <summary>
    /// Finds the super stack of a spin, if it has one.
    /// </summary>
    public abstract class BaseStackDetector
    {
        public abstract SuperStackDescription GetSuperStack(SpinResponse response);
    }
}
