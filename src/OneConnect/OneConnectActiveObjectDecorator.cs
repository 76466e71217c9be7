/*
 * Runs each IOneConnect call on a caller-chosen TaskScheduler, so the wrapped implementation is
 * only ever started on that scheduler. Each method queues a delegate through the shared
 * TaskFactory. It then unwraps the resulting Task<Task>, so the returned task completes or faults
 * with the inner operation rather than when the delegate merely returns.
 */
using System.Threading;
using System.Threading.Tasks;

namespace OneConnect
{
	public class OneConnectActiveObjectDecorator : IOneConnect
	{
		private readonly IOneConnect _oneConnect;
		private readonly TaskFactory _taskFactory;

		public OneConnectActiveObjectDecorator(IOneConnect oneConnect, TaskScheduler taskScheduler)
		{
			_oneConnect = oneConnect;
			// HideScheduler makes code inside the queued delegate see TaskScheduler.Default as
			// current, so tasks it starts are not pushed back onto this scheduler; DenyChildAttach
			// stops attached child tasks from delaying completion.
			_taskFactory = new TaskFactory(
				CancellationToken.None,
				TaskCreationOptions.DenyChildAttach | TaskCreationOptions.HideScheduler,
				TaskContinuationOptions.DenyChildAttach | TaskContinuationOptions.HideScheduler,
				taskScheduler);
		}

		public Task<OneConnectId> Authenticate()
		{
			return _taskFactory.StartNew(_oneConnect.Authenticate).Unwrap();
		}

		public Task<OneConnectId> OpenCustomPage(string pageId, string payload)
		{
			return _taskFactory.StartNew(() => _oneConnect.OpenCustomPage(pageId, payload)).Unwrap();
		}

		public Task Logout()
		{
			return _taskFactory.StartNew(() => _oneConnect.Logout()).Unwrap();
		}
	}
}
