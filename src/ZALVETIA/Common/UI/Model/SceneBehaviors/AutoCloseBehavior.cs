/*
 * Closes a node that is an IContentView either when AutoCloseTime elapses or, if IsCloseByTouch is
 * set when AttachTo runs, on the first touch release. The touch handler cancels the pending delay,
 * and that cancellation is swallowed. The finally block then closes the node and removes the touch
 * handler.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Input;
using Monosyne.Scene.V3;
using Slots.Common.Screen;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.Model.SceneBehaviors
{
	public class AutoCloseBehavior : ISceneBehavior
	{
		private readonly AbstractTouchTranslator _touchTranslator;
		
		public TimeSpan AutoCloseTime { get; set; }
		
		public bool IsCloseByTouch { get; set; }
		
		private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

		public AutoCloseBehavior(AbstractTouchTranslator touchTranslator, TimeSpan closeTimeout = default(TimeSpan))
		{
			IsCloseByTouch = true;
			// A zero timeout, including the default argument, becomes 10 seconds.
			AutoCloseTime = Math.Abs(closeTimeout.TotalMilliseconds) > 0 ? closeTimeout : TimeSpan.FromSeconds(10);
			_touchTranslator = touchTranslator;
		}

		public async void AttachTo(ContainerNode node)
		{
			try
			{
				if(IsCloseByTouch)
				{
					_touchTranslator.TouchPanel.Up += TouchPanelOnUp;
				}
				
				await Task.Delay(AutoCloseTime, _cancellationTokenSource.Token);
			}
			catch (TaskCanceledException)
			{
				// ignored
			}
			finally
			{
				((IContentView)node).Close();
				
				_touchTranslator.TouchPanel.Up -= TouchPanelOnUp;
			}
		}

		/// <summary>
		/// Any touch release anywhere on the panel ends the wait early.
		/// </summary>
		private void TouchPanelOnUp(Touch arg1, Touch arg2)
		{
			_cancellationTokenSource.Cancel();
		}

		public void Dispose()
		{
		}
	}
}
