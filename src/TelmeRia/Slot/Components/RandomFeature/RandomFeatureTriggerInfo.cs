using System.Threading.Tasks;

namespace TelmeRia.Slot.Components.RandomFeature
{
    /// <summary>
    /// A feature triggered on the reels and the cell that triggered it. The feature is triggered once:
    /// by a component listening to RandomFeatureEvents.FeatureTriggered, or else by the random feature
    /// component after the event.
    /// </summary>
    public class RandomFeatureTriggerInfo<TFeatureItem> where TFeatureItem : IRandomFeatureItem
    {
        public TFeatureItem Feature { get; }

        public int Reel { get; }

        /// <summary>
        /// Row of the triggering cell, or the machine's own position on the reel; 0 where a reel
        /// triggers as a whole.
        /// </summary>
        public int Line { get; }

        public bool IsFeatureTriggered { get; private set; }

        public RandomFeatureTriggerInfo(TFeatureItem feature, int reel, int line = 0)
        {
            Feature = feature;
            Reel = reel;
            Line = line;
        }

        public Task TriggerAsync()
        {
            IsFeatureTriggered = true;
            return Feature.TriggerAsync();
        }
    }
}
