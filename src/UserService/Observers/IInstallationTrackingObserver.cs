/*
 * Receives the outcome of installation tracking: success, or the exception that ended it.
 */
using System;

namespace UserService.Observers
{
    public interface IInstallationTrackingObserver
    {
        void OnSuccess();
        void OnException(Exception exception);
    }
}
