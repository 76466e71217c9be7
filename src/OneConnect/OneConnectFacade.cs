/*
 * Serializes calls to the wrapped IOneConnect. A SemaphoreSlim with a count of one lets only one
 * operation run at a time, and later callers wait asynchronously in Execute until the current
 * operation's task finishes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace OneConnect
{
	public class OneConnectFacade : IOneConnect
	{
		private readonly IOneConnect _oneConnect;
		private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1);

		public OneConnectFacade(IOneConnect oneConnect)
		{
			_oneConnect = oneConnect;
		}

		public Task<OneConnectId> Authenticate()
		{
			return Execute(_oneConnect.Authenticate);
		}

		public Task<OneConnectId> OpenCustomPage(string pageId, string payload)
		{
			return Execute(() => _oneConnect.OpenCustomPage(pageId, payload));
		}

		public Task Logout()
		{
			return Execute(() => _oneConnect.Logout());
		}
		
		private async Task Execute(Func<Task> func)
		{
			// No cancellation token is passed, so a waiting caller cannot leave the queue early.
			await _semaphore.WaitAsync(CancellationToken.None);
			try
			{
				await func();
			}
			finally
			{
				// Releasing in finally means a faulted or canceled operation still frees the slot;
				// without it every later call would wait forever.
				_semaphore.Release();
			}
		}

		private async Task<T> Execute<T>(Func<Task<T>> func)
		{
			await _semaphore.WaitAsync(CancellationToken.None);
			try 
			{
				return await func();
			}
			finally
			{
				_semaphore.Release();
			}
		}
	}
}
