/*
 * Builds task factories that schedule work on a chosen SynchronizationContext, or on the default
 * thread-pool scheduler when no context is set. Each factory is created on first access and then
 * cached. Assigning SynchronizationContext drops both cached factories, so the next access
 * rebuilds them for the new context.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Messaging
{
	public sealed class AmbientTaskFactory<T>
	{
		private SynchronizationContext _synchronizationContext;
		private TaskFactory<T> _primaryTaskFactory;
		private TaskFactory _utilityTaskFactory;

		public SynchronizationContext SynchronizationContext
		{
			get { return _synchronizationContext; }
			set
			{
				_primaryTaskFactory = null;
				_utilityTaskFactory = null;
				_synchronizationContext = value;
			}
		}

		public TaskFactory<T> PrimaryTaskFactory =>
			_primaryTaskFactory ?? (_primaryTaskFactory = new TaskFactory<T>(TaskScheduler));

		public TaskFactory UtilityTaskFactory =>
			_utilityTaskFactory ?? (_utilityTaskFactory = new TaskFactory(TaskScheduler));

		private TaskScheduler TaskScheduler
		{
			get
			{
				SynchronizationContext newContext = SynchronizationContext;
				SynchronizationContext oldContext = SynchronizationContext.Current;
				if (newContext == null)
					return TaskScheduler.Default;
				// FromCurrentSynchronizationContext only reads the ambient context of the calling
				// thread. The target context is therefore installed briefly, and the finally block
				// puts the caller's own context back even if the call throws.
				try
				{
					SynchronizationContext.SetSynchronizationContext(newContext);
					return TaskScheduler.FromCurrentSynchronizationContext();
				}
				finally
				{
					SynchronizationContext.SetSynchronizationContext(oldContext);
				}
			}
		}
	}
}
