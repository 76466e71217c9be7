/*
 * Progress record for one bundle: its id, its current state and a fraction value that
 * ProgressReporter updates.
 */
namespace RemoteResources
{
    public class Progress<TBundleId>
    {        
        public TBundleId Id;
        public ProgressState ProgressState;
        public float Value;
    }
}
