/*
 * Replaces nudging icons on stopped reels with their substitute icons during free spins. Each step
 * is a Monosyne interval action run by the inherited action launcher, and each batch returns a
 * Task. StartIconsAnimation plays every item's icon animation and sound at row 0 of its reel in
 * parallel, redraws the cell with the substitute, then removes all entities that carry the
 * substitute marker. SubstituteIcons redraws cells directly, with no animation, and picks each row
 * from the item's direction. InitializeEntitiesIndexes must run before either method, because both
 * write through the drawable index it stores.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Slot.Actions.Sounds;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Entities;
using ReelsEngine.Components;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot124
{
    /// <summary>
    ///     Component <see cref="Slot124FreeSpinsIconOperationsComponent" /> provide methods to handle icons during free spins.
    /// </summary>
    public class Slot124FreeSpinsIconOperationsComponent : Slot124IconOperationsComponent, IIconFreeSpinsOperationsComponent
    {
        /// <summary>
        /// Component index that sets which icon an entity draws. It is unset until
        /// InitializeEntitiesIndexes runs.
        /// </summary>
        private Index _drawableIndex;

        protected override void InitializeEntitiesIndexes(Engine entitiesEngine)
        {
            base.InitializeEntitiesIndexes(entitiesEngine);
            _drawableIndex = entitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
        }

        public Task StartIconsAnimation(IEnumerable<Slot124NudgingData> nudgingItems)
        {
            var nudgingTask = GetSubstituteActions(nudgingItems);
            return _actionLauncher.StartActionAsync(nudgingTask);
        }

        public Task SubstituteIcons(IEnumerable<Slot124NudgingData> nudgingItems, int substituteToIcon)
        {
            // Every item gets the same substituteToIcon, so all affected cells end up drawing one
            // substitute id, and their actions run in parallel.
            var actions = nudgingItems.Select(item => GetSubstituteAction(item.Reel, GetIconRow(item), substituteToIcon));

            var task = new ParallelInterval(actions.ToArray());

            return _actionLauncher.StartActionAsync(task);
        }

        /// <summary>
        /// An uncorrected item with Direction -2 maps to row 2. A corrected item, or one whose
        /// Direction is 0 or positive, maps to row 0.
        /// </summary>
        private static int GetIconRow(Slot124NudgingData item)
        {
            return !item.Corrected && item.Direction <= 0
                ? -item.Direction
                : 0;
        }

        /// <summary>
        /// The entity lookup and the id mapping both run inside the lambda, so they read the reel
        /// state when the action executes, not when it is built.
        /// </summary>
        private AbstractIntervalAction GetSubstituteAction(int reel, int row, int substituteToIcon)
        {
            return new FuncIntervalAction(
                () =>
                {
                    var substituteIcon = Slot124Constants.GetSubstituteId(substituteToIcon);
                    var entity = _reelEngine.GetStopedEntity(reel, row);
                    entity.Set(_drawableIndex, substituteIcon);
                });
        }

        private AbstractIntervalAction GetSubstituteActions(IEnumerable<Slot124NudgingData> nudgingItems)
        {
            var parallelActions = new List<AbstractIntervalAction>();
            foreach (var nudgingItem in nudgingItems)
            {
                parallelActions.Add(GetSubstituteIconAction(nudgingItem.Reel, nudgingItem.IconIndex));
            }

            // Marker removal is sequenced after the parallel group, so it runs only once every
            // item's action has finished.
            return new SequenceInterval(new ParallelInterval(parallelActions),
                new FuncIntervalAction(() => _reelEngine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker)));
        }

        private AbstractIntervalAction GetSubstituteIconAction(int reel, int icon)
        {
            var actions = new List<AbstractIntervalAction>();
            // The entity is fetched now, while the action is built, and the lambdas below capture
            // it. The animation always targets row 0 of the reel.
            var entity = _reelEngine.GetStopedEntity(reel, 0);

            var animation = _reelEngine.IconModel.Icon(icon);
            // The empty-string key selects the icon's default animation. Its duration becomes the
            // wait before the swap below.
            var animationDuration = animation.GetActions()[string.Empty].DurationInMilliseconds;
            actions.Add(
                new FuncIntervalAction(() =>
                {
                    _reelEngine.StartAnimation(entity, string.Empty);
                }));

            var iconSound = _reelEngine.IconModel.GetIconSound(icon);
            if (iconSound != null)
            {
                actions.Add(new PlaySoundAction(iconSound));
            }

            // The order matters. First the sequence waits out the animation, then it calls
            // SubstituteEntity. Next it stops the default animation on every marked entity. Then
            // it draws the substitute on the captured cell and stops the icon sound, if there is
            // one.
            actions.Add(
                new SequenceInterval(
                    new EmptyIntervalAction((int)animationDuration), // Play animation time
                    new FuncIntervalAction(() => _reelEngine.SubstituteEntity(reel, 0, icon, Slot124Constants.GetSubstituteId(icon))),
                    new FuncIntervalAction(() =>
                    {
                        var marker = _reelEngine.EntitiesEngine.GetComponentIndex(SubstituteSystem.SubstituteMarker);
                        var filter = _reelEngine.EntitiesEngine.GetFilterByIndex(marker);
                        var substitutions = _reelEngine.EntitiesEngine.GetEntities(filter);
                        foreach (var substitution in substitutions.Array)
                        {
                            _reelEngine.StopAnimation(substitution, string.Empty);
                        }
                    }),
                    new FuncIntervalAction(() => entity.Set(_drawableIndex, Slot124Constants.GetSubstituteId(icon))),
                    iconSound == null ? new EmptyIntervalAction() : new StopSoundAction(iconSound)));

            // The start call, the optional sound and the timed sequence all begin together, so
            // this action lasts as long as its longest part, the sequence.
            return new ParallelInterval(actions);
        }
    }
}
