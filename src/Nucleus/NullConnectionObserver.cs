/*
 * Implements IConnectionObserver with callbacks that do nothing, so reconnect, reconnect-failure
 * and error notifications sent to it are discarded.
 */
using System;

namespace Nucleus
{
    public class NullConnectionObserver : IConnectionObserver
    {
        public void Reconnect(ReconnectReason reason, string message = null, Exception e = null)
        { }

        public void ReconnectFailed(ReconnectReason reason, ReconnectErrorReason errorReason, string message = null, Exception e = null)
        { }

        public void ErrorOccurred(ErrorReason reason, string message = null, Exception e = null)
        { }
    }
}
