/*
 * Runs one connect attempt on the underlying connection and turns every outcome into a
 * MessagingConnectResult, calling the matching On…Internal hook for each case before it returns.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Messaging
{
    public abstract partial class MessagingConnectStrategyBase<TConnectData, TDisconnectData>
    {
        /// <summary>
        /// One attempt, run under the semaphore. Errors are returned, not thrown; a categorized
        /// error that must be handled outside is returned as HandleExternally.
        /// </summary>
        private async Task<MessagingConnectResult> ConnectInternal(TConnectData connectData, CancellationToken cancellationToken)
        {
            OnConnectingInternal(connectData);
            try
            {
                await _connection.ConnectAsync(connectData, cancellationToken);
                return MessagingConnectResult.Successful();
            }
            catch (MessagingException me)
            {
                // The categorizer decides whether the error goes back as HandleExternally,
                // carrying the categorized exception, or as an ordinary failure carrying the
                // original one.
                var categorized = _connectionErrorCategorizer.Categorize(me);
                OnConnectAttemptFailedInternal(me);
                return categorized.HandleExternally
                    ? MessagingConnectResult.HandleExternally(categorized.Exception)
                    : MessagingConnectResult.Failed(me);
            }
            catch (OperationCanceledException operationCanceledException) when (cancellationToken.IsCancellationRequested)
            {
                OnConnectAttemptCanceledInternal(operationCanceledException);
                return MessagingConnectResult.Canceled(operationCanceledException);
            }
            catch (Exception e)
            {
                // This also catches an OperationCanceledException raised while the caller's token
                // was not cancelled, so such a cancel is reported as Failed rather than as
                // Canceled.
                OnConnectAttemptFailedUnexpectedlyInternal(e);
                return MessagingConnectResult.Failed(e);
            }
        }
    }
}
