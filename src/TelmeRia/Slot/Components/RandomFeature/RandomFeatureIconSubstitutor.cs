/*
 * Builds the reel animation played when a random feature triggers. Every icon in the current
 * result that is a trigger icon of that feature's mapping is swapped for its transition icon and
 * then given its start animation, with all swaps running in parallel. A closing branch waits as
 * long as the longest swap and then removes the entities carrying the substitute marker.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Slot.Components.ProgressPanel;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common.API.Model.Machine;
using ReelsEngine.V2ToV3Migration;
using Monosyne.Ext;
using Monosyne.Scene;
using Monosyne.Components;
using Monosyne.Entities;
using Monosyne.Utils;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Components.RandomFeature
{
    internal class RandomFeatureIconSubstitutor<TFeatureItem> : IRandomFeatureIconSubstitutor<TFeatureItem> where TFeatureItem : IRandomFeatureItem
    {
        private readonly RandomFeatureConfig<TFeatureItem> _config;
        private readonly ReelEngine _engine;

        public RandomFeatureIconSubstitutor(RandomFeatureConfig<TFeatureItem> config, ReelEngine engine)
        {
            _config = config;
            _engine = engine;
        }

        public AbstractIntervalAction GetSubstituteIconAction(RandomFeatureTriggerInfo<TFeatureItem> info, SpinResult current)
        {
            // The mapping is matched by reference to the feature instance, not by type, so the
            // info must carry an object from the config's feature list; First throws otherwise.
            RandomFeatureIconMapping<TFeatureItem> iconMapping = _config.FeatureIconMappings.First(i => ReferenceEquals(i.Feature, info.Feature));
            // Collects every cell showing any of this mapping's trigger icons, not only the cell
            // that produced this trigger.
            List<IconIndex> replacedIcons = current.FindIcons(iconMapping.IconTriggerTransitions.Keys.ToList()).ToList();
            List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();

            foreach (IconIndex iconIndex in replacedIcons)
            {
                Entity replacedEntity = _engine.GetStopedEntity(iconIndex.Reel, iconIndex.Line);
                Monosyne.Entities.Index drawIndex = _engine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.DrawableIndex);
                // The transition is looked up by the icon found in that cell, which FindIcons
                // matched against these same keys.
                int transitionIconId = iconMapping.IconTriggerTransitions[iconIndex.DrawableIndex];

                SequenceInterval action = new SequenceInterval(
                    new FuncIntervalAction(() =>
                    {
                        // The swap runs when the action starts, not when it is built; the stopped
                        // entity's drawable index is also set so the start animation plays for the
                        // new icon.
                        _engine.SubstituteEntity(iconIndex.Reel, iconIndex.Line, iconIndex.DrawableIndex, transitionIconId, true);

                        replacedEntity.Set(drawIndex, transitionIconId);
                    }),
                    ProgressPanelHelper.GetStartIconAction(_engine, replacedEntity));

                actions.Add(action);
            }

            actions.Add(new SequenceInterval(
                new EmptyIntervalAction(actions.Count > 0 ? actions.Max(i => i.DurationInMilliseconds) : 0),
                new FuncIntervalAction(() => _engine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker))
            ));

            return new ParallelInterval(actions);
        }
    }
}
