/*
 * Adapts Socket's SocketAsyncEventArgs operations to Tasks and maps platform socket errors to
 * CustomSocketException. Each async wrapper goes through UsingSocketArgs, which takes event args
 * from an optional pool, applies an operation-specific setup, and awaits FromSocketAsyncEventArgs.
 * That method turns either the Completed event or a synchronous completion into a
 * TaskCompletionSource result. Args go back to the pool after success or a CustomSocketException
 * but are disposed on cancellation. SendExt and ReceiveExt are blocking counterparts that only
 * translate exceptions.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using WebSockets;

namespace WebSockets.Sockets
{
    internal static class SocketExtensions
    {
        /// <summary>
        /// Remembers where the args came from, so they can be returned to that pool or disposed
        /// when no pool was given.
        /// </summary>
        private struct SocketAsyncEventArgsHolder
        {
            public readonly Pool<SocketAsyncEventArgs> Pool;
            public readonly SocketAsyncEventArgs EventArgs;

            public SocketAsyncEventArgsHolder(Pool<SocketAsyncEventArgs> pool, SocketAsyncEventArgs eventArgs)
            {
                Pool = pool;
                EventArgs = eventArgs;
            }

            public void ReturnToPool()
            {
                if (Pool != null)
                {
                    Pool.Return(EventArgs);
                }
                else
                {
                    Discard();
                }
            }

            public void Discard()
            {
                EventArgs.Dispose();
            }
        }


        public static Task ConnectAsyncExt(this Socket socket, EndPoint remoteEndPoint, Pool<SocketAsyncEventArgs> pool = null)
        {
            // Connect and disconnect pass CancellationToken.None, so they end only through
            // completion or a socket error.
            return UsingSocketArgs(pool, args => args.RemoteEndPoint = remoteEndPoint,
                socket.ConnectAsync, CancellationToken.None);
        }

        public static Task SendAsyncExt(this Socket socket, byte[] buffer, int offset, int count, CancellationToken cancellationToken, Pool<SocketAsyncEventArgs> pool = null)
        {
            return UsingSocketArgs(pool, args => args.SetBuffer(buffer, offset, count),
                socket.SendAsync, cancellationToken);
        }


        private static async Task<T> UsingSocketArgs<T>(Pool<SocketAsyncEventArgs> pool, Action<SocketAsyncEventArgs> setup,
            Func<SocketAsyncEventArgs, bool> asyncOperation, Func<SocketAsyncEventArgs, T> resultSelector, CancellationToken cancellationToken)
        {
            var argsHolder = Args(pool);
            try
            {
                var args = argsHolder.EventArgs;
                setup(args);
                // Synchronous failures from FromSocketAsyncEventArgs also surface here: IO and
                // socket errors arrive as CustomSocketException, and a token cancelled beforehand
                // arrives as OperationCanceledException.
                var result = await FromSocketAsyncEventArgs(args, asyncOperation, resultSelector, cancellationToken);
                argsHolder.ReturnToPool();
                return result;
            }
            catch (CustomSocketException)
            {
                argsHolder.ReturnToPool();
                throw;
            }
            catch (OperationCanceledException)
            {
                // A cancelled task completes while the socket may still be running the operation
                // with these args, so they are disposed instead of reused.
                argsHolder.Discard();
                throw;
            }
        }

        private static Task UsingSocketArgs(Pool<SocketAsyncEventArgs> pool, Action<SocketAsyncEventArgs> setup,
            Func<SocketAsyncEventArgs, bool> asyncOperation, CancellationToken cancellationToken)
        {
            // Uses the args themselves as the result, so the generic path also serves operations
            // with no value to return.
            return UsingSocketArgs(pool, setup, asyncOperation, args => args, cancellationToken);
        }


        private static SocketAsyncEventArgsHolder Args(Pool<SocketAsyncEventArgs> pool)
        {
            // Without a pool a fresh instance is created and later disposed via ReturnToPool; with
            // a pool the take uses a zero wait.
            var eventArgs = pool == null ? new SocketAsyncEventArgs() : pool.Take(TimeSpan.Zero);
            return new SocketAsyncEventArgsHolder(pool, eventArgs);
        }

        public static async Task<int> ReceiveAsyncExt(this Socket socket, byte[] buffer, int offset, int count, CancellationToken cancellationToken,
            Pool<SocketAsyncEventArgs> pool = null)
        {
            // The result is BytesTransferred, read from the args once the operation succeeds.
            var bytesReceived = await UsingSocketArgs(pool, args => args.SetBuffer(buffer, offset, count),
                socket.ReceiveAsync, args => args.BytesTransferred, cancellationToken);
            // Zero bytes on a successful receive means the peer closed its side; it is reported as
            // ConnectionAborted instead of returning 0 as ReceiveExt does.
            if (bytesReceived == 0)
            {
                throw new CustomSocketException("Connection was aborted", CustomSocketError.ConnectionAborted);
            }
            return bytesReceived;
        }


        private static Task<TResult> FromSocketAsyncEventArgs<TResult>(SocketAsyncEventArgs args,
            Func<SocketAsyncEventArgs, bool> operation, Func<SocketAsyncEventArgs, TResult> resultSelector,
            CancellationToken cancellationToken)
        {
            var taskCompletionSource = new TaskCompletionSource<TResult>();

            // Declared before the handler so the handler's closure sees the registration assigned
            // further down.
            var cancellationRegistration = default(CancellationTokenRegistration);
            
            // Settles the task for one operation. The handler stored in UserToken is unsubscribed,
            // so pooled args that are reused do not invoke a stale handler and completion source
            // on their next operation.
            EventHandler<SocketAsyncEventArgs> onCompleted = (_, eventArgs) =>
            {
                cancellationRegistration.Dispose();

                SocketError socketError = eventArgs.SocketError;
                var userToken = eventArgs.UserToken as EventHandler<SocketAsyncEventArgs>;
                eventArgs.UserToken = null;
                eventArgs.Completed -= userToken;

                // Success is checked first, so an operation that completes just as cancellation is
                // requested still yields its result.
                if (socketError == SocketError.Success)
                {
                    var result = resultSelector(eventArgs);
                    taskCompletionSource.TrySetResult(result);
                }
                else if (cancellationToken.IsCancellationRequested)
                {
                    taskCompletionSource.TrySetCanceled();
                }
                else if (socketError == SocketError.TimedOut)
                {
                    taskCompletionSource.TrySetException(new WebSocketTimeoutException("Socket operation timed out"));
                }
                else
                {
                    taskCompletionSource.TrySetException(new CustomSocketException(socketError.ToCustomSocketError()));
                }
            };

            // Storing the handler in UserToken lets the handler find and detach itself.
            args.UserToken = onCompleted;
            args.Completed += onCompleted;

            // An already-cancelled token throws here, before the operation starts.
            cancellationToken.ThrowIfCancellationRequested();
            // Cancellation completes the task at once without waiting for the socket. The Try
            // calls let a later Completed callback run without throwing on the already-settled
            // source.
            cancellationRegistration = cancellationToken.Register(delegate
            {
                cancellationRegistration.Dispose();
                taskCompletionSource.TrySetCanceled();
            });

            bool pending;
            try
            {
                // The operation returns true when completion will be signalled by the Completed
                // event, and false when it finished synchronously.
                pending = operation(args);
            }
            catch (IOException ex)
            {
                throw new CustomSocketException(ex);
            }
            catch (SocketException ex)
            {
                throw new CustomSocketException(ex.Message, ex.SocketErrorCode.ToCustomSocketError());
            }
            catch (ObjectDisposedException)
            {
                // ObjectDisposedException is rethrown unless cancellation was requested; in that
                // case the operation is treated as finished so the handler settles the task.
                if (!cancellationToken.IsCancellationRequested) throw;
                pending = false;
            }

            if (!pending)
            {
                //Completed Event handler never explicitly called b/c operation wasn't pending
                onCompleted(null, args);
            }
            return taskCompletionSource.Task;
        }


        public static Task DisconnectAsyncExt(this Socket socket, bool reuse, Pool<SocketAsyncEventArgs> pool = null)
        {
            // DisconnectReuseSocket tells the platform whether the socket may be reused after the
            // disconnect.
            return UsingSocketArgs(pool, args => args.DisconnectReuseSocket = reuse,
                socket.DisconnectAsync, CancellationToken.None);
        }

        public static void SendExt(this Socket socket, byte[] buffer, int offset, int count, SocketFlags socketFlags = SocketFlags.None)
        {
            try
            {
                // Blocking send; only exception types are translated.
                socket.Send(buffer, offset, count, socketFlags);
            }
            catch (IOException ex)
            {
                throw new CustomSocketException(ex);
            }
            catch (SocketException ex)
            {
                throw new CustomSocketException(ex.Message, ex, ex.SocketErrorCode.ToCustomSocketError());
            }
        }

        public static int ReceiveExt(this Socket socket, byte[] buffer, int offset, int count, SocketFlags socketFlags = SocketFlags.None)
        {
            try
            {
                return socket.Receive(buffer, offset, count, socketFlags);
            }
            catch (IOException ex)
            {
                throw new CustomSocketException(ex);
            }
            catch (SocketException ex)
            {
                throw new CustomSocketException(ex.Message, ex, ex.SocketErrorCode.ToCustomSocketError());
            }
            catch (SecurityException ex)
            {
                // ReceiveExt also wraps SecurityException, and it passes a return of 0 through
                // unchanged.
                throw new CustomSocketException(ex);
            }
        }
    }
}
