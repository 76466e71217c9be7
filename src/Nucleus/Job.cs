/*
 * Pairs a payload with a completion task that whoever handles the job settles by completing,
 * failing or cancelling it; only the first settle call succeeds, later ones return false.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Nucleus
{
	public class Job<T>
	{
		private readonly TaskCompletionSource<object> _completionTcs;

		private CancellationTokenRegistration _registration;

		public Job(T payload, CancellationToken cancellationToken)
		{
			Payload = payload;
			// Continuations run asynchronously, so code awaiting Completion does not run inline on
			// the settling thread.
			_completionTcs = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);

			// A default token registers nothing; an already cancelled token runs the callback at
			// once, so the job starts out cancelled.
			if (cancellationToken != default(CancellationToken))
			{
				_registration = cancellationToken.Register(OnCancellationTokenCanceled);
				CancellationToken = cancellationToken;
			}
		}

		public T Payload { get; }
		
		public Task Completion => _completionTcs.Task;

		public CancellationToken CancellationToken { get; }

		public bool TryComplete()
		{
			_registration.Dispose();
			return _completionTcs.TrySetResult(null);
		}

		public bool TryFail(Exception e)
		{
			_registration.Dispose();
			return _completionTcs.TrySetException(e);
		}

		public bool TryCancel()
		{
			_registration.Dispose();
			return _completionTcs.TrySetCanceled();
		}

		public bool TryCancel(CancellationToken token)
		{
			_registration.Dispose();
			return _completionTcs.TrySetCanceled(token);
		}

		private void OnCancellationTokenCanceled()
		{
			TryCancel();
		}
	}
}
