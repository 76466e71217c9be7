/*
 * Adapts two delegates to the tracking observer interface: OnSuccess calls the success handler and
 * OnException passes the exception to the error handler.
 */
using System;

namespace UserService.Observers
{
   public class DefaultInstallationTrackingObserver : IInstallationTrackingObserver
    {
        private readonly Action _trackLoginSuccessHandler;
        private readonly Action<Exception> _trackLoginErrorHandler;

        /// <summary>
        /// The handlers are stored as given and invoked directly on each notification.
        /// </summary>
        public DefaultInstallationTrackingObserver(Action trackLoginSuccessHandler,
            Action<Exception> trackLoginErrorHandler)
        {
            _trackLoginSuccessHandler = trackLoginSuccessHandler;
            _trackLoginErrorHandler = trackLoginErrorHandler;
        }

        public void OnSuccess()
        {
            _trackLoginSuccessHandler();
        }

        public void OnException(Exception exception)
        {
            _trackLoginErrorHandler(exception);
        }
    }
}
