/*
 * Links one feature to the reel icons that trigger it, each paired with the icon it turns into
 * when the feature fires. Keys drive detection; values drive substitution.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Components.RandomFeature
{
    public class RandomFeatureIconMapping<TFeatureItem>
    {
        private readonly Dictionary<int, int> _iconTransitions = new Dictionary<int, int>();

        public IReadOnlyDictionary<int, int> IconTriggerTransitions => _iconTransitions;

        public TFeatureItem Feature { get; }

        public RandomFeatureIconMapping(TFeatureItem feature)
        {
            Feature = feature;
        }

        /// <summary>
        /// Adding an icon that is already present overwrites its transition, so the last call wins
        /// and no duplicate key error is raised.
        /// </summary>
        public void AddTriggerIconTransition(int iconId, int transitionIconId)
        {
            int currentTransitionIconId;

            if (!_iconTransitions.TryGetValue(iconId, out currentTransitionIconId))
            {
                _iconTransitions.Add(iconId, transitionIconId);
            }
            else
            {
                _iconTransitions[iconId] = transitionIconId;
            }
        }
    }
}
