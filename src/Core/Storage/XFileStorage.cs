namespace Core.Storage
{
    /// <summary>
    /// The storage the process uses for its files, set once at start.
    /// </summary>
    public static class XFileStorage
    {
        public static XStorage Current { get; private set; }

        public static void Initialize(XStorage storage)
        {
            Current = storage;
        }
    }
}
