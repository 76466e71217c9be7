namespace RemoteResources
{
    /// <summary>
    /// A unit of work queued on a ThreadSyncContext and run by its owning thread.
    /// </summary>
    public interface IWorkItem
    {
        void Execute();
    }
}
