/*
 * Two pairs of extension methods adapt the bool-returning subscription calls of IRawMessenger and
 * IMessenger. One pair turns a subscription into a single awaited message. The other pair lets
 * callers pass a plain Task handler plus an optional filter. Each pair has a raw-message variant
 * and a typed-payload variant keyed by message type. Every method wraps the caller's predicate in
 * a handler that reports true when the message matched and false when it did not.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Messaging
{
  public static class MessengerExtensions
  {
    /// <summary>
    /// The subscription and the cancellation registration stay alive only until the first matching
    /// message or cancellation completes the task; leaving the using blocks disposes both.
    /// </summary>
    public static async Task<TRawMessage> WaitForMessageAsync<TRawMessage>(
        this IRawMessenger<TRawMessage> listener,
        Predicate<TRawMessage> predicate = null,
        MessageReplayMode replayMode = MessageReplayMode.NoReplay,
        CancellationToken cancellationToken = default(CancellationToken))
    {
      // A null predicate becomes one that accepts every message, so the first message received
      // completes the wait.
      predicate = predicate ?? TruePredicate<TRawMessage>();

      var messageSource = new TaskCompletionSource<TRawMessage>();

      // If the listener subscription produces a message, resolve the waitAsync Task
      Func<TRawMessage, Task<bool>> onReceive =
          (TRawMessage message) =>
          {
            if (predicate(message))
            {
              // Later matches before disposal still reach this line; TrySetResult then does
              // nothing, but the handler still reports true.
              messageSource.TrySetResult(message);
              return FromResultTrue;
            }
            else
            {
              return FromResultFalse;
            }
          };

      // If the caller CancellationToken requests cancellation, cancel the task
      using (cancellationToken.Register(() => { messageSource.TrySetCanceled(); }))
      using (var listening = await listener.Subscribe(onReceive, replayMode))
      {
        // Return the new task, which resolves when the TaskCompletionSource task resolves.
        return await messageSource.Task;
      }
    }

    /// <summary>
    /// Only the payload is tested here, while the message type filters at the subscription itself.
    /// </summary>
    public static async Task<Message<TPayload>> WaitForMessageAsync<TPayload>(
        this IMessenger messenger,
        string messageType,
        Predicate<TPayload> predicate = null,
        MessageReplayMode replayMode = MessageReplayMode.NoReplay,
        CancellationToken cancellationToken = default(CancellationToken))
    {
      predicate = predicate ?? TruePredicate<TPayload>();

      var messageSource = new TaskCompletionSource<Message<TPayload>>();

      // If the listener subscription produces a message, resolve the waitAsync Task
      Func<Message<TPayload>, Task<bool>> onReceive =
          (Message<TPayload> message) =>
          {
            if (predicate(message.Payload))
            {
              messageSource.TrySetResult(message);
              return FromResultTrue;
            }
            else
            {
              return FromResultFalse;
            }
          };

      // If the caller CancellationToken requests cancellation, cancel the task
      using (cancellationToken.Register(() => { messageSource.TrySetCanceled(); }))
      using (var listening = await messenger.Subscribe(onReceive, messageType, replayMode))
      {
        // Return the new task, which resolves when the TaskCompletionSource task resolves.
        return await messageSource.Task;
      }
    }

    /// <summary>
    /// Any exception from asyncHandler surfaces through the Task&lt;bool&gt; that the messenger
    /// awaits.
    /// </summary>
    public static Task<RawSubscriptionToken<TRawMessage>> Subscribe<TRawMessage>(
        this IRawMessenger<TRawMessage> messenger,
        Func<TRawMessage, Task> asyncHandler,
        Predicate<TRawMessage> predicate = null,
        MessageReplayMode replayMode = MessageReplayMode.NoReplay)
    {
      predicate = predicate ?? TruePredicate<TRawMessage>();

      Func<TRawMessage, Task<bool>> handleAsync =
          async (TRawMessage message) =>
          {
            if (predicate(message))
            {
              // The handler runs only for matching messages; a non-match returns false without
              // invoking it.
              await asyncHandler(message);
              return true;
            }
            else
            {
              return false;
            }
          };

      return messenger.Subscribe(handleAsync, replayMode);
    }

    /// <summary>
    /// The predicate receives the whole Message, not just the payload as in the typed wait above.
    /// </summary>
    public static Task<SubscriptionToken<TPayload>> Subscribe<TPayload>(
        this IMessenger messenger,
        string messageType,
        Func<Message<TPayload>, Task> asyncHandler,
        Predicate<Message<TPayload>> predicate = null,
        MessageReplayMode replayMode = MessageReplayMode.NoReplay)
    {
      predicate = predicate ?? TruePredicate<Message<TPayload>>();

      Func<Message<TPayload>, Task<bool>> handleAsync =
          async (Message<TPayload> message) =>
          {
            if (predicate(message))
            {
              await asyncHandler(message);
              return true;
            }
            else
            {
              return false;
            }
          };

      return messenger.Subscribe(handleAsync, messageType, replayMode);
    }

    /// <summary>
    /// These shared completed tasks keep the synchronous wait handlers from allocating a new Task
    /// for each message.
    /// </summary>
    private static readonly Task<bool> FromResultTrue = Task.FromResult(true);
    private static readonly Task<bool> FromResultFalse = Task.FromResult(false);

    private static Predicate<TRawMessage> TruePredicate<TRawMessage>() => (_) => true;
  }
}
