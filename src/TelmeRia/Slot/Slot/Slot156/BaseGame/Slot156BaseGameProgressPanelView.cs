/*
 * Adds to the shared progress panel view a staggered shine across all progress steps.
 */
using System.Collections.Generic;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Slots.Common;
using Slots.Common.Utils;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot156.BaseGame
{
    internal class Slot156BaseGameProgressPanelView : Slot156ProgressPanelViewBase
    {
        private const int PauseBetweenDynamitesShineDuration = 200;
        private const string ShineState = "shine";

        public Slot156BaseGameProgressPanelView(IEventAggregator eventAggregator) : base(eventAggregator)
        {
        }

        /// <summary>
        /// Step i starts its shine after i × 200 ms, so the fourth step starts at 600 ms. The task
        /// completes when the last step's shine state is done.
        /// </summary>
        public Task ShineDynamites()
        {
            var shineParallelActions = new List<AbstractIntervalAction>();
            for (int i = 0; i < Steps.Length; i++)
            {
                shineParallelActions.Add(new SeriesAction(new EmptyIntervalAction(i * PauseBetweenDynamitesShineDuration), Steps[i].PostStateMachineEventAndWait(ShineState)));
            }
            return ActionLauncher.StartActionAsync(new ParallelInterval(shineParallelActions));
        }
    }
}
