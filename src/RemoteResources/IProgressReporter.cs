/*
 * Declares a single parameterless Report call for publishing progress.
 */
namespace RemoteResources
{
    public interface IProgressReporter
    {
        void Report();
    }
}
