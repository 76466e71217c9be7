/*
 * Message sent after a random feature has played on the panel. It carries the trigger and an
 * awaiter that the sender waits on before it goes on.
 */
using TelmeRia.Core;

namespace TelmeRia.Slot.Components.RandomFeature
{
    internal class RandomFeatureEvents
    {
        public class FeatureTriggered<TFeatureItem> where TFeatureItem : IRandomFeatureItem
        {
            public RandomFeatureTriggerInfo<TFeatureItem> FeatureInfo { get; }
            public Awaiter<bool> Awaiter { get; }

            public FeatureTriggered(RandomFeatureTriggerInfo<TFeatureItem> featureInfo, Awaiter<bool> awaiter)
            {
                FeatureInfo = featureInfo;
                Awaiter = awaiter;
            }
        }
    }
}
