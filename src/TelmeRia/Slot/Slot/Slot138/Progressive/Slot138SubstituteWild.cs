/*
 * Turns found progress icons into their substitute icon after each plays its own animation. A
 * finder picks the icons. The holder maps ids 17 to 20 to id 5. For each icon, a parallel action
 * plays the animation and sound. After the animation's duration it swaps the entity and stops the
 * sound. Once every icon is done, all substitute-marker entities are removed and a fixed 400 ms
 * pause follows.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Slot.Slot.Slot134.SubstituteWild;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot138.Progressive
{
    internal class Slot138SubstituteProgressIconsComponent : Slot134SubstituteWildComponent
    {
        private const int AfterSubstitutionPauseDuration = 400;

        public Slot138SubstituteProgressIconsComponent() : base(new Slot138ProgressIconsFinder(),
                                                                new Slot138SubstituteProgressIconsHolder())
        {
        }

        /// <summary>
        /// With no icons it returns an empty action. Otherwise marker removal waits until every
        /// per-icon substitution has finished, then the pause runs.
        /// </summary>
        protected override AbstractIntervalAction GetSubstituteActions(IEnumerable<IconIndex> icons)
        {
            var actions = icons.Select(GetSubstituteIconAction).ToList();

            return actions.Any() ? new SeriesAction(
                new ParallelInterval(actions),
                new FuncIntervalAction(() => _engine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker)),
                new EmptyIntervalAction(AfterSubstitutionPauseDuration)
            ) : new EmptyIntervalAction();
        }

        /// <summary>
        /// The start animation and sound begin together with a timed sequence. That sequence waits
        /// the animation's length, substitutes the entity in the reel engine, sets the stopped
        /// entity's drawable to the same substitute id, then stops the sound.
        /// </summary>
        protected override AbstractIntervalAction GetSubstituteIconAction(IconIndex iconIndex)
        {
            var stopedEntity = _reelEngine.GetStopedEntity(iconIndex.Reel, iconIndex.Line);
            var iconComponent = _iconModel.Icon(iconIndex.DrawableIndex);
            // Takes the duration of the icon's unnamed action, or 0 when the icon has no
            // component. For example, 833.9 ms becomes a wait of 833 ms after the int cast.
            var duration = iconComponent?.GetActions()[string.Empty].DurationInMilliseconds ?? 0.0f;
            var actions = new List<AbstractIntervalAction>
              {
                new FuncIntervalAction(() => _reelEngine.StartAnimation(stopedEntity, string.Empty)), 
              };

            // Icons without a sound get no play step, and their sequence ends with an empty action
            // instead of StopSoundAction.
            var sound = _iconModel.GetIconSound(iconIndex.DrawableIndex);
            if (sound != null)
            {
                actions.Add(new PlaySoundAction(sound));
            }

            actions.Add(new SequenceInterval(new EmptyIntervalAction((int) duration),
                                             new FuncIntervalAction(() =>
                                                                      _reelEngine.SubstituteEntity(iconIndex.Reel,
                                                                                               iconIndex.Line,
                                                                                               iconIndex.DrawableIndex,
                                                                                               _substituteIcons.
                                                                                                   GetSubstituteIconId(iconIndex.
                                                                                                        DrawableIndex)
                                                                                              )
                                                                   ),
                                             new FuncIntervalAction(() =>
                                                                      stopedEntity.Set(_drawableIndex,
                                                                                       _substituteIcons.GetSubstituteIconId(iconIndex.DrawableIndex))
                                                                   ),
                                             sound == null ? new EmptyIntervalAction() : new StopSoundAction(sound)));
            return new ParallelInterval(actions);
        }
    }

    /// <summary>
    /// Maps icon ids 17, 18, 19 and 20 each to substitute id 5. Ids outside this table are not
    /// covered by this holder.
    /// </summary>
    internal class Slot138SubstituteProgressIconsHolder : Slot134BaseSubstituteIconsHolder
    {
        protected override Dictionary<int, int> SubstituteIcons { get; } = new Dictionary<int, int>
                                                                         {
                                                                           {17, 5},
                                                                           {18, 5},
                                                                           {19, 5},
                                                                           {20, 5}
                                                                         };
    }
}
