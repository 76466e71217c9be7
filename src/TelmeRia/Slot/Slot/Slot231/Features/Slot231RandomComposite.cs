/*
 * Chains several feature processors into one series action and puts a fixed delay after each
 * processor's animation.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot231.Features
{
    public class Slot231RandomComposite : ISlot231RandomFeatureProcessor
    {
        private const int ProcessorsDelay = 400;
        private readonly ISlot231RandomFeatureProcessor[] _processors;

        public Slot231RandomComposite(ISlot231RandomFeatureProcessor[] processors)
        {
            _processors = processors;
        }

        public AbstractIntervalAction ShowFeature()
        {
            var seriesActions = new List<AbstractIntervalAction>();
            foreach (var processor in _processors)
            {
                seriesActions.Add(processor.ShowFeature());
                // The delay is added after every processor, including the last one, so two
                // processors give A, delay, B, delay. An empty array yields a series with no
                // actions.
                seriesActions.Add(new DelayAction(ProcessorsDelay));
            }

            return new Monosyne.Actions.SeriesAction(seriesActions);
        }
    }
}
