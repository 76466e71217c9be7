using Slots.Common;

namespace ZALVETIA.Common.UserInterface
{
    /// <summary>
    /// The app's services that its scene controls reach without the container; the bootstrapper sets them once the
    /// container is built.
    /// </summary>
    public static class Static
    {
        public static SoundManager SoundManager { get; set; }
    }
}
