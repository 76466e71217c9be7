using XLog;

namespace Slots.Common.Utils
{
    /// <summary>
    /// The log categories of the game's parts, registered once when first used.
    /// </summary>
    public static class LogCategory
    {
        public static class BaseGame
        {
            public static readonly long Slots = LogManager.Default.Config.CategoryRegistrar.Register("BaseGame.Slots");
        }
    }
}
