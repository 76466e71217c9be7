using Monosyne;
using TelmeRia.Shared.Slot.Config;

namespace TelmeRia.Slot
{
    public static class SizeDtoExtensions
    {
        /// <summary>
        /// A size read from a machine's config as the engine's size.
        /// </summary>
        public static Size ToMonosyneSize(this SizeDto size)
        {
            return new Size(size.Width, size.Height);
        }
    }
}
