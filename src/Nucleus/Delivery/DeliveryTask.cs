/*
 * Pairs a message with a one-shot completion signal that a delivery strategy later resolves. The
 * constructor gives the task a fresh GUID, writes it to Message.AcknowledgeId, and hooks the
 * cancellation token so that cancelling the token cancels the task. Complete and Cancel both go
 * through TrySet calls, so only the first one takes effect and later calls return false.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Nucleus.Delivery
{
    public class DeliveryTask<TPayload>
    {
        public readonly Message<TPayload> Message;
        public readonly string Id;

        private CancellationTokenRegistration _registration;

        internal CancellationToken CancellationToken { get; }

        /// <summary>
        /// RunContinuationsAsynchronously keeps awaiting code off the thread that calls Complete or
        /// Cancel, which in DefaultDeliveryManager is holding its queue lock.
        /// </summary>
        private readonly TaskCompletionSource<bool> _tcs =
            new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

        public DeliveryTask(Message<TPayload> message, CancellationToken cancellationToken)
        {
            Message = message;
            Id = Guid.NewGuid().ToString();
            Message.AcknowledgeId = Id;
            CancellationToken = cancellationToken;
            // If the token is already canceled, Register runs the callback immediately, so the
            // task starts out canceled.
            _registration = cancellationToken.Register(() => { Cancel(); });
        }

        public Task Task => _tcs.Task;

        public bool Complete()
        {
            _registration.Dispose();
            return _tcs.TrySetResult(true);
        }

        public bool Cancel()
        {
            _registration.Dispose();
            return _tcs.TrySetCanceled();
        }

        public override string ToString()
        {
            return $"Delivery task(id={Id}, status={GetStatus()}, message={Message})";
        }

        /// <summary>
        /// Canceled is tested first because a canceled Task also reports IsCompleted as true.
        /// </summary>
        internal DeliveryTaskStatus GetStatus()
        {
            if (_tcs.Task.IsCanceled)
            {
                return DeliveryTaskStatus.Canceled;
            }

            if (_tcs.Task.IsCompleted)
            {
                return DeliveryTaskStatus.Completed;
            }

            return DeliveryTaskStatus.New;
        }
    }
}
