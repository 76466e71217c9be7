/*
 * Produces a single interval action that does nothing and lasts the configured duration.
 */
using System.Collections.Generic;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using MinigameEngine.Infrastructure.Executor.OnceExecute;
using MinigameEngine.Infrastructure.Executor.Message;

namespace MinigameEngine.Infrastructure.Executor.Container
{
	public class EmptyActionExecuteContainer : ActionExecuteContainer
	{
		public EmptyActionExecuteContainer()
			: base( ExecuteType.EmptyAction )
		{
		}

		protected override IEnumerable <IOnceExecute> GetExecutorCore( GameComponent scene, List <string> elements,
		                                                               MessageContext context )
		{
			// The element list is never read; the action's only setting is DurationInMilliseconds,
			// taken from ActionDuration after construction.
			var action = new EmptyIntervalAction( 0.0f ) { DurationInMilliseconds = ActionDuration };

			yield return CreateActionExecutor( action, scene );
		}
	}
}
