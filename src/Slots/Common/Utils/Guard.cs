namespace Slots.Common.Utils
{
    /// <summary>
    /// Knows the platform's main thread and the game thread, recorded before any game object is
    /// created, so code can tell which of the two it runs on.
    /// </summary>
    public static class Guard
    {
        public static int MainThreadId { get; private set; }

        public static int GameThreadId { get; private set; }

        public static void Initialize(int mainThreadId, int gameThreadId)
        {
            MainThreadId = mainThreadId;
            GameThreadId = gameThreadId;
        }
    }
}
