/*
 * Builds one counter action that runs over every component matching the given ids, counting to an
 * evaluated end value. The method is an iterator, so the start and end expressions are evaluated
 * only when the result is enumerated.
 */
using System.Collections.Generic;
using Monosyne.Components;
using Monosyne.Core;
using MinigameEngine.Infrastructure.Executor.OnceExecute;
using MinigameEngine.Infrastructure.Executor.Extensions;
using MinigameEngine.Infrastructure.Executor.Message;
using MinigameEngine.Infrastructure.Executor.CustomAction;

namespace MinigameEngine.Infrastructure.Executor.Container
{
	internal class CounterTextExecuteContainer : StartEndExecuteContainer
	{
		public CounterTextExecuteContainer()
			:base( ExecuteType.IncrementAction )
		{
		}

		protected override IEnumerable <IOnceExecute> GetExecutorCore( GameComponent scene, List <string> elements,
		                                                               MessageContext context )
		{
			bool isEmptyStartValue = string.IsNullOrEmpty(StartValue);
			// An empty start means 0 here and selects the counter constructor that takes no start
			// value.
			long start = isEmptyStartValue ? 0 : System.Convert.ToInt64(context.Eval(StartValue));
			long end = System.Convert.ToInt64( context.Eval( EndValue ) );

			// With an explicit start, start 10 and end 5, or equal values, yield nothing; without
			// a start, the action is always built.
			if (start >= end && !isEmptyStartValue)
			{
				yield break;
			}

			var sceneElements = new List<GameComponent>();

			foreach ( var element in elements ) {
				sceneElements.AddRange( scene.FindAllByUniqueId( element ) );
			}

			var action = isEmptyStartValue 
				? new CounterDigitAction(sceneElements, end, ActionDuration)
				: new CounterDigitAction( sceneElements, start, end, ActionDuration );

			yield return CreateActionExecutor( action, scene );
		}
	}
}
