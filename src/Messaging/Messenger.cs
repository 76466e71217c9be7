using System ;
using System.Collections.Generic ;
using System.Linq ;
using System.Reflection ;
using System.Threading ;
using System.Threading.Tasks ;

using XLog ;

namespace Messaging {
	/// <summary>
	///     Polymorphic pub-sub messenger.
	/// </summary>
	/// <typeparam name="TRawMessage">Type of raw message.</typeparam>
	/// <typeparam name="TRawPayload">Type of raw message payload.</typeparam>
	public class Messenger <TRawMessage, TRawPayload> : IMessenger, IDisposable {
		/// <summary>
		/// Named results for the Task&lt;bool&gt; returned by OnMessageReceived, so the underlying
		/// messenger can tell whether anyone handled the message.
		/// </summary>
		private const bool Handled   = true ;
		private const bool Unhandled = false ;

		/// <summary>
		///     Use this lock whenever you add or remove items to/from
		///     <see cref="_unhandledMessages" />.
		/// </summary>
		private readonly SemaphoreSlim _unhandledMessageQueueLock                                        = new SemaphoreSlim(1, 1) ;
		private readonly SemaphoreSlim _subscriptionsLock                                                = new SemaphoreSlim(1, 1) ;
		private readonly IRawMessenger<TRawMessage>                                         _underlyingMessenger ;
		private readonly Predicate<TRawMessage>                                             _messagePredicate ;
		private readonly AmbientTaskFactory<Task<bool>>                                     _ambientTaskFactory ;
		private readonly bool                                                               _acknowledgeEverything ;
		private volatile IMessageConverter<TRawMessage, TRawPayload>                        _messageConverter ;
		private volatile int                                                                _firstSubscriptionStarted ;
		private bool                                                                        _disposed ;
		private readonly Dictionary<string, Queue<ParsedRawMessage<TRawMessage, TRawPayload>>> _unhandledMessages = new Dictionary<string, Queue<ParsedRawMessage<TRawMessage, TRawPayload>>>() ;
		private readonly Dictionary<string, HashSet<Subscription>>                           _subscriptionSets = new Dictionary<string, HashSet<Subscription>>() ;
		private readonly TaskCompletionSource<bool>                                         _initializedTcs   = new TaskCompletionSource<bool>() ;

		/// <summary>
		///     Initializes a new instance of the <see cref="Messenger{TRawMessage,TRawPayload}" /> class.
		/// </summary>
		/// <param name="underlyingMessenger">Underlying messenger.</param>
		/// <param name="messagePredicate">Filter for raw messages.</param>
		/// <param name="messageConverter">Message converter implementation.</param>
		public Messenger ( IRawMessenger<TRawMessage> underlyingMessenger, Predicate<TRawMessage> messagePredicate, IMessageConverter<TRawMessage, TRawPayload> messageConverter, AmbientTaskFactory<Task<bool>> ambientTaskFactory, bool acknowledgeEverything = false ) {
			_underlyingMessenger = underlyingMessenger ;
			_messagePredicate    = messagePredicate ;
			_messageConverter    = messageConverter ;
			_ambientTaskFactory  = ambientTaskFactory ;
			_acknowledgeEverything = acknowledgeEverything ;
		}

		/// <summary>
		///     Converter from/to low-level message format.
		/// </summary>
		public IMessageConverter<TRawMessage, TRawPayload> MessageConverter {
			get { return _messageConverter  ; }
			set { _messageConverter = value ; }
		}

		/// <summary>
		///     Asynchronously subscribes to messages of type <b>TPayload</b>.
		///     Previously unhandled messages with the same subscription key are
		///     replayed to the handler according to <b>replayMode</b>; messages the
		///     handler doesn't handle are requeued.
		///     Messages for each particular subscription key are queued independently.
		/// </summary>
		/// <typeparam name="TPayload">Message payload type.</typeparam>
		/// <param name="asyncHandler">Message handler. Returns <b>true</b> if handled and <b>false</b> if not.</param>
		/// <param name="subscriptionKey">Subscription key to divide messages of different nature.</param>
		/// <param name="replayMode">Replay message mode.</param>
		/// <returns>Task with subscription state.</returns>
		public async Task<SubscriptionToken<TPayload>> Subscribe <TPayload> ( Func<Message<TPayload>, Task<bool>> asyncHandler, string subscriptionKey, MessageReplayMode replayMode ) {
			CheckDisposed() ;

			Log.Info( Logging.Category, $"Subscribing. Message type: {subscriptionKey}" ) ;

			// First subscriber subscribes to the underlying messenger
			if ( 0 == Interlocked.CompareExchange( ref _firstSubscriptionStarted, 1, 0 ) ) {
				Log.Info( Logging.Category, "Subscribe to and replay all WebSocket messages on first subscriber" ) ;
				// ReplayAll on the raw channel sends earlier raw messages through
				// OnMessageReceived. Those with no subscriber yet end up in _unhandledMessages,
				// where this method can replay them.
				try {
					await _underlyingMessenger.Subscribe( OnMessageReceived, MessageReplayMode.ReplayAll ) ;
				} catch ( Exception exc ) {
					_initializedTcs.SetException( exc ) ;
					throw ;
				}
				_initializedTcs.SetResult( true ) ;
			}

			// Wait until we are subscribed and last replay subscription callbacks have completed
			await Initialized ;

			Queue<ParsedRawMessage<TRawMessage, TRawPayload>> enqueueBack = null ;

			// The queue lock is held across both the replay and the registration of the new
			// subscription. OnMessageReceived takes the same lock, so a live message can't arrive
			// between them and be queued after the replay but before the handler is listed.
			using ( await SemaphoreUtils.LockAsync( _unhandledMessageQueueLock ) ) {
				// Replay unhandled
				if ( _unhandledMessages.TryGetValue( subscriptionKey, out Queue<ParsedRawMessage<TRawMessage, TRawPayload>> queue ) ) {
					// Only reached when a queue already exists for the key. With no queue,
					// enqueueBack stays null and an empty queue is stored below.
					switch ( replayMode ) {
						case MessageReplayMode.ReplayAll :
							Log.Info( Logging.Category, "Replaying all messages of the type" ) ;
							enqueueBack = new Queue<ParsedRawMessage<TRawMessage, TRawPayload>>() ;
							{
								// The source queue is only enumerated, never changed here.
								// Messages the handler rejects are copied in their original order
								// into a fresh queue, which replaces the old one below.
								foreach ( ParsedRawMessage<TRawMessage, TRawPayload> unhandledMessage in queue ) {
									if ( ! await TryHandleUnhandledMessageAsync( asyncHandler, unhandledMessage ) ) {
										enqueueBack.Enqueue( unhandledMessage ) ;
									}
								}
							}
							break ;

						case MessageReplayMode.ReplayLast :
							Log.Info( Logging.Category, "Replaying last message" ) ;
							// Capacity is the current count, since at most every queued message
							// goes back.
							enqueueBack = new Queue<ParsedRawMessage<TRawMessage, TRawPayload>>( queue.Count ) ;
							// Replay anything older than last message
							foreach ( ParsedRawMessage<TRawMessage, TRawPayload> olderMessage in queue.Take( queue.Count - 1 ) ) {
								enqueueBack.Enqueue( olderMessage ) ;
							}

							// Guards the empty-queue case, where nothing is left to offer.
							if ( queue.Count > 0 ) {
								ParsedRawMessage<TRawMessage, TRawPayload> unhandledMessage = queue.Last() ;
								if ( ! await TryHandleUnhandledMessageAsync( asyncHandler, unhandledMessage ) ) {
									// A rejected newest message goes back behind the older ones,
									// so the queue order is kept.
									enqueueBack.Enqueue( unhandledMessage ) ;
								}
							}

							break ;

						case MessageReplayMode.NoReplay :
							Log.Info( Logging.Category, "No replay" ) ;
							// The existing queue is kept as it is and nothing is delivered.
							enqueueBack = queue ;
							break ;

						default :
							throw new ArgumentOutOfRangeException( nameof( replayMode ), replayMode, null ) ;
					}
				}

				// Whatever we didn't manage to deliver - we have to save back to the storage for the next time (or unsubscribe)
				_unhandledMessages[subscriptionKey] = enqueueBack ?? new Queue<ParsedRawMessage<TRawMessage, TRawPayload>>() ;

				// The lock order is queue lock first, then subscriptions lock, the same as in
				// OnMessageReceived. Taking them in the opposite order anywhere could deadlock the
				// two paths.
				using ( await SemaphoreUtils.LockAsync( _subscriptionsLock ) ) {
					// Subscription equality ignores Key, so subscribing the same handler twice
					// under one key adds a single entry.
					EnsureHasSubscriptionSetForType( subscriptionKey )
						.Add( new Subscription( asyncHandler, typeof ( Message<TPayload> ), typeof ( TPayload ), subscriptionKey ) ) ;
				}
			}

			// Suitable for Unsubscribe()
			return new SubscriptionToken<TPayload>( this, asyncHandler ) ;
		}

		/// <summary>
		///     Unsubscribes a subscriber from the messenger. From now on
		///     messages that matches the subscriber signature by runtime type
		///     will no longer be delivered to this subscriber.
		/// </summary>
		/// <typeparam name="TPayload"></typeparam>
		/// <param name="asyncHandler">Message handler to unsubscribe.</param>
		public void Unsubscribe <TPayload> ( Func<Message<TPayload>, Task<bool>> asyncHandler )  {
			CheckDisposed() ;

			Log.Info( Logging.Category, $"Unsubscribing {asyncHandler.Target?.GetType().Name}.{asyncHandler.GetMethodInfo().Name}" ) ;

			Delegate       removeWhat = asyncHandler ;
			using ( SemaphoreUtils.Lock( _subscriptionsLock ) ) {
				foreach ( var keyValue in _subscriptionSets ) {
					// The matches are copied with ToArray first, because removing from the HashSet
					// while enumerating it would throw. The handler is removed under every key,
					// and queued messages are left in place.
					foreach ( var subscription in keyValue.Value.Where( s => s.Delegate == removeWhat ).ToArray() ) {
						Log.Info( Logging.Category, $"Unsubscribing. Message type: {subscription.Key}" ) ;
						keyValue.Value.Remove( subscription ) ;
					}
				}
			}
		}

		/// <summary>
		///     Task that completes once the messenger has subscribed to the underlying messenger.
		/// </summary>
		private Task Initialized => _initializedTcs.Task ;

		/// <summary>
		///     Factory for tasks that will wait for execution of
		///     all message handlers.
		/// </summary>
		private TaskFactory<Task<bool>> TaskFactoryForMessageHandlers => _ambientTaskFactory.PrimaryTaskFactory ;

		/// <summary>
		///     Disposes the messenger.
		/// </summary>
		public void Dispose () {
			Dispose( true ) ;
		}

		/// <summary>
		///     Releases the messenger's resources.
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose ( bool disposing ) {
			Log.Debug( Logging.Category, "Disposing" ) ;
			// A finalizer-style call (disposing false) returns before setting _disposed, so the
			// instance stays usable.
			if ( ! disposing ) {
				return ;
			}

			if ( _disposed ) {
				return ;
			}

			_disposed = true ;

			// Runs after the raw unsubscribe is marked but before it happens.
			CheckUnsubscribed() ;

			_underlyingMessenger.Unsubscribe( OnMessageReceived ) ;

			// Each semaphore is disposed only after it has been acquired, so a holder that is
			// mid-dispatch finishes before the semaphore goes away. The continuations are not
			// awaited, so Dispose returns without waiting for them.
			_unhandledMessageQueueLock.WaitAsync().ContinueWith( _ => _unhandledMessageQueueLock.Dispose() ) ;
			_subscriptionsLock.WaitAsync().ContinueWith( _ => _subscriptionsLock.Dispose() ) ;
		}

		private void CheckUnsubscribed () {
		}

		/// <summary>
		///     Throws an exception if has been disposed already.
		/// </summary>
		private void CheckDisposed () {
			if ( _disposed ) {
				throw new ObjectDisposedException( @"Messenger" ) ;
			}
		}

		/// <summary>
		///     Ensures there is an associated subscription collection for
		///     the given message type.
		/// </summary>
		/// <param name="subscriptionKey"></param>
		/// <returns></returns>
		private HashSet<Subscription> EnsureHasSubscriptionSetForType ( string subscriptionKey ) {
			if ( ! _subscriptionSets.TryGetValue( subscriptionKey, out HashSet<Subscription> subscriptionsSet ) ) {
				subscriptionsSet = new HashSet<Subscription>() ;
				_subscriptionSets[subscriptionKey] = subscriptionsSet ;
			}

			return subscriptionsSet ;
		}

		private async Task<bool> TryHandleUnhandledMessageAsync <TPayload> ( Func<Message<TPayload>, Task<bool>> handler, ParsedRawMessage<TRawMessage, TRawPayload> unhandledMessage ) {
			// Replayed messages are converted again for this subscriber's payload type, because
			// the queue stores the parsed raw form, not a typed payload.
			TPayload payload = _messageConverter.GetPayload<TPayload>( unhandledMessage ) ;
			Message<TPayload> message = new Message<TPayload>( unhandledMessage.MessageId, unhandledMessage.MessageType, payload ) ;
			bool handled = await handler( message ) ;
			// With _acknowledgeEverything set, a replayed message is acknowledged even when the
			// handler rejects it.
			if ( handled || _acknowledgeEverything ) {
				TryAcknowledgeMessage( unhandledMessage.OriginalMessage ) ;
			}
			return handled ;
		}

		/// <summary>
		///     Listener for raw messages.
		/// </summary>
		/// <param name="rawMessage">Raw message from underlying messenger.</param>
		/// <returns>Task that waits until all subscribers to the given type of message handles it.</returns>
		private async Task<bool> OnMessageReceived ( TRawMessage rawMessage ) {
			Log.Info( Logging.Category, "Got message from underlying messenger" ) ;

			if ( ! _messagePredicate( rawMessage ) ) {
				Log.Debug( Logging.Category, "Message didn't match the predicate" ) ;
				return Unhandled ;
			}

			bool alreadyAcknowledged = false ;
			// In this mode the acknowledgement happens before parsing. Messages that later fail to
			// parse, or that no one handles, are still acknowledged.
			if ( _acknowledgeEverything ) {
				alreadyAcknowledged = true ;
				TryAcknowledgeMessage(rawMessage) ;
			}

			ParsedRawMessage<TRawMessage, TRawPayload> parsedRawMessage ;
			try {
				parsedRawMessage = _messageConverter.GetParsedRawMessage( rawMessage ) ;
			} catch ( MessageConvertException exc ) {
				Log.Error( Logging.Category, $"Can't parse raw message: {exc.Message}. Message: {rawMessage}", exc ) ;
				// A message that can't be parsed is dropped here rather than queued, because there
				// is no message type to queue it under.
				return Unhandled ;
			}

			// Dispatch and wait until inner tasks are done
			bool handled = false ;

			using ( await SemaphoreUtils.LockAsync( _unhandledMessageQueueLock ) ) {
				// Subscribers and underlying messenger are locked on this at the
				// same time, so there is no chance to lose a message

				bool           anyoneSubscribed ;
				Subscription[] subscriptions = null ;
				using ( await SemaphoreUtils.LockAsync( _subscriptionsLock ) ) {
					if ( _subscriptionSets.TryGetValue( parsedRawMessage.MessageType, out HashSet<Subscription> subscriptionSet ) ) {
						anyoneSubscribed = subscriptionSet.Count > 0 ;
						// The set is copied so the handlers can run after the subscriptions lock
						// is released, while Subscribe and Unsubscribe can still change the set.
						subscriptions    = subscriptionSet.ToArray() ;
					} else {
						anyoneSubscribed = false ;
					}
				}

				if ( anyoneSubscribed ) {
					// if this messenger object is disposed while we are waiting for dispatch to complete
					// we need to be able to do something meaningful because messenger owner will
					// not like that we are blocking his dispose of messenger object.
					using ( var cts = new CancellationTokenSource() ) {
						// ToArray forces every conversion and handler start to happen now, before
						// the cancellation check. Handlers whose conversion succeeded are already
						// running even if another conversion fails.
						var handlerTasks =
							subscriptions.Select( subscription => {
								object message ;
								MessageConvertException messageConvertException ;
								if ( ! TryGetMessageObject( parsedRawMessage, subscription.PayloadRuntimeType, subscription.MessageRuntimeType, out message, out messageConvertException ) ) {
									// If a conversion fails for any subscriber, the results are
									// not awaited at all. The message counts as unhandled and is
									// queued.
									cts.Cancel() ;
									Log.Error( Logging.Category, $"Can't convert message payload to desired type: {messageConvertException.Message}. Message: {parsedRawMessage}", messageConvertException ) ;
									return Task.FromResult( Unhandled ) ;
								}

								Log.Info( $"Invoking handler. Message type: {subscription.Key}" ) ;

								return InvokeHandlerAsync( subscription, message ) ;
							} ).ToArray() ;

						if ( !cts.IsCancellationRequested ) {
							await Task.WhenAll( handlerTasks ) ;

							Log.Debug( Logging.Category, "All subscribers got the message" ) ;

							foreach ( Task<bool> handlerTask in handlerTasks ) {
								// The tasks are already complete, so this only reads each result.
								// A single true from any handler is enough to mark the message
								// handled.
								if ( await handlerTask ) {
									// Mark message as acknowledged from this point because at least
									// one subscriber acknowledges it
									handled = true ;
								}
							}
						}
					}
				}

				if ( handled ) {
					Log.Info( Logging.Category, "At least on of subscribers handled the message" ) ;
				} else {
					Log.Info( Logging.Category, "None of subscribers handled the message, queueing it up for later subscribers" ) ;
					// Add message to queue for later subscribers
					EnsureHasQueueForType( parsedRawMessage.MessageType ).Enqueue( parsedRawMessage ) ;
				}
			}

			// The acknowledgement happens outside the queue lock, and is skipped if it was already
			// sent on receipt.
			if ( handled && !alreadyAcknowledged ) {
				TryAcknowledgeMessage( parsedRawMessage.OriginalMessage ) ;
			}

			return handled ;
		}

		private bool TryGetMessageObject ( ParsedRawMessage<TRawMessage, TRawPayload> parsedRawMessage, Type payloadRuntimeType, Type messageRuntimeType, out object message, out MessageConvertException messageConvertException ) {
			try {
				message = _messageConverter.GetMessageObject( parsedRawMessage, payloadRuntimeType, messageRuntimeType ) ;
				messageConvertException = null ;
				return true ;
			} catch ( MessageConvertException exc ) {
				message                 = null ;
				messageConvertException = exc ;
				return false ;
			}
		}

		/// <summary>
		///     Returns the queue for the given message type and creates one if it doesn't exist.
		/// </summary>
		/// <param name="messageType"></param>
		/// <returns></returns>
		private Queue<ParsedRawMessage<TRawMessage, TRawPayload>> EnsureHasQueueForType ( string messageType ) {
			if ( ! _unhandledMessages.TryGetValue( messageType, out Queue<ParsedRawMessage<TRawMessage, TRawPayload>> unhandledMessagesQueue ) ) {
				unhandledMessagesQueue                 = new Queue<ParsedRawMessage<TRawMessage, TRawPayload>>() ;
				_unhandledMessages[messageType] = unhandledMessagesQueue ;
			}

			return unhandledMessagesQueue ;
		}

		private Task<bool> InvokeHandlerAsync ( Subscription subscription, object message ) {
			// The only purpose of using Task.Factory is that we can provide some value for AmbientTaskFactory to
			// allow it track tasks.
			// It needs no synchronization context because it uses a service thread.
			return TaskFactoryForMessageHandlers.StartNew( () => InvokeHandlerInternalAsync( subscription, message ) ).Unwrap() ;
		}

		private static Task<bool> InvokeHandlerInternalAsync ( Subscription subscription, object message ) {
			// The stored delegate is always a Func<Message<TPayload>, Task<bool>>, so the cast
			// holds as long as message has the type that delegate expects.
			return ( Task<bool> ) subscription.Delegate.DynamicInvoke( message ) ;
		}

		/// <summary>
		/// async void: callers carry on without waiting for the acknowledgement.
		/// </summary>
		private async void TryAcknowledgeMessage ( TRawMessage message ) {
			await TryAcknowledgeMessageAsync( message ) ;
		}

		private Task TryAcknowledgeMessageAsync ( TRawMessage message ) {
			if ( message is IAcknowledgeable acknowledgeable ) {
				Log.Info( Logging.Category, $"Acknowledging message: {message}" ) ;
				return acknowledgeable.TryAcknowledgeOnce() ;
			}

			Log.Info( Logging.Category, "Message is not acknowledgeable" ) ;
			return Task.FromResult( true ) ;
		}

		private struct Subscription : IEquatable<Subscription> {
			public readonly Delegate Delegate ;
			public readonly Type     MessageRuntimeType ;
			public readonly Type     PayloadRuntimeType ;
			public readonly string   Key ;
			public Subscription ( Delegate @delegate, Type messageRuntimeType, Type payloadRuntimeType, string key ) {
				Delegate           = @delegate ;
				MessageRuntimeType = messageRuntimeType ;
				PayloadRuntimeType = payloadRuntimeType ;
				Key                = key ;
			}

			public bool Equals ( Subscription other ) {
				// Key is not part of equality. Each key has its own set, so entries under
				// different keys never meet in one set.
				return Equals( Delegate, other.Delegate ) && MessageRuntimeType == other.MessageRuntimeType && PayloadRuntimeType == other.PayloadRuntimeType ;
			}

			public override bool Equals ( object obj ) {
				return obj is Subscription && Equals( ( Subscription ) obj ) ;
			}

			public override int GetHashCode () {
				unchecked {
					int hashCode = Delegate.GetHashCode() ;
					// 397 is an odd prime multiplier for combining the field hashes. unchecked
					// lets the multiplication wrap on overflow instead of throwing.
					hashCode = ( hashCode * 397 ) ^ MessageRuntimeType.GetHashCode() ;
					hashCode = ( hashCode * 397 ) ^ PayloadRuntimeType.GetHashCode() ;
					return hashCode ;
				}
			}
		}

		private static readonly Logger Log = LogManager.Default.GetLogger( nameof ( Messenger<TRawMessage, TRawPayload> ) ) ;
	}
}
