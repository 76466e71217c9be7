/*
 * Replaces matching icons with a surrogate animation and then with icon 2, after a fairy flight,
 * extending the Slot134 substitute-wild behaviour. GetSubstituteActions starts the wild animation
 * at reel 2 at once and, alongside it, runs the flight, then every icon's swap in parallel, then
 * SubstituteOnBigIcon. A popup-opened message is sent when the action is built and a popup-closed
 * message once it finishes. Each icon swap shows the surrogate icon for its animation length plus
 * 100 ms before the final icon is set.
 */
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Slot.Slot.Slot134.SubstituteWild;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext.Utils;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.Utils.ReelEngine;
using System.Collections.Generic;
using static TelmeRia.Shared.Slot.ReelEngineInfra.ReelEngineExtensions;

namespace TelmeRia.Slot.Slot.Slot135.WildAnimations
{
    internal class Slot135SubstituteWildComponent : Slot134SubstituteWildComponent
    {
        private const int SubstituteAnimDelay = 100;
        private const int SubstituteIconDelay = 500;

        private readonly Slot135FairyAnimationComponent _fairyAnimation;
        private readonly int _surrogateIconId;

        public Slot135SubstituteWildComponent(IIconsFinder iconFinder, ISubstituteIconsHolder substituteIcons, 
            Slot135FairyAnimationComponent fairyAnimation,
            int surrogateIconId) :
            base(iconFinder, substituteIcons)
        {
            _fairyAnimation = fairyAnimation;
            _surrogateIconId = surrogateIconId;
        }

        protected virtual int CorrectIconId(int id)
        {
            // Shifts an icon id down by 16, for example 19 becomes 3 and 28 becomes 12.
            return id - 16;
        }

        protected override AbstractIntervalAction GetSubstituteActions(IEnumerable<IconIndex> icons)
        {
            var substituteIconsActions = new List<AbstractIntervalAction>();
            // The empty action runs in parallel with the icon actions, so this stage lasts at
            // least 500 ms even with no icons; it does not delay the icon swaps.
            substituteIconsActions.Add(new EmptyIntervalAction(SubstituteIconDelay));
            foreach (var icon in icons)
            {
                substituteIconsActions.Add(GetSubstituteIconAction(icon));
            }

            // The wild animation starts immediately, in parallel with the whole sequence rather
            // than after it.
            var parallel = new ParallelInterval(
                new FuncIntervalAction(
                    () => MachineEnvironment.WildActivator.Start(2, 1, 15, int.MaxValue), true),

                new SequenceInterval(
                    AnimationBeforeSubstitute(),
                    new ParallelInterval(substituteIconsActions),
                    new FuncIntervalAction(SubstituteOnBigIcon, true)
                ));

            ((IEventPublisher)MachineEnvironment.EventAggregator).SendMessage<SlotEvents.PopupIsOpened>(null);
            // The handler detaches after the first Done, so the closed message is sent once.
            EventUtils.SubscribeFireOnceEvent(
                (a) => parallel.Done += a,
                (a) => parallel.Done -= a,
                () => ((IEventPublisher)MachineEnvironment.EventAggregator).SendMessage<SlotEvents.PopupIsClosed>(null)
            );
            return parallel;
        }

        private AbstractIntervalAction AnimationBeforeSubstitute()
        {
            return new SequenceInterval(new List<AbstractIntervalAction>()
            {
                _fairyAnimation.GetFairyAnim()
            });
        }

        protected override AbstractIntervalAction GetSubstituteIconAction(IconIndex iconIndex)
        {
            // The id is corrected before the swap, and the corrected value is what
            // GetSubstituteIconId receives.
            iconIndex.DrawableIndex = CorrectIconId(iconIndex.DrawableIndex);
            var actions = new List<AbstractIntervalAction>();
            var iconEntity = _reelEngine.GetStopedEntity(iconIndex.Reel, iconIndex.Line);
            // The surrogate's default action, keyed by the empty string, sets the wait: a 1200 ms
            // animation gives 1200 + 100 = 1300 ms before the final icon is set.
            var surrogateIconDuration = _iconModel.Icon(_surrogateIconId).GetActions()[string.Empty].DurationInMilliseconds;
            var sound = _iconModel.GetIconSound(_surrogateIconId);
            if (sound != null)
            {
                actions.Add(new PlaySoundAction(sound));
            }
            // The sound plays in parallel with this sequence and is stopped at its end; with no
            // sound, a zero-length action fills that slot.
            actions.Add(new SequenceInterval(
                new FuncIntervalAction(() => iconEntity.Set(_drawableIndex, _surrogateIconId),
                    true),
                new FuncIntervalAction(() => _reelsGame.ReelEngine.StartAnimation(iconEntity),
                    true),
                new EmptyIntervalAction((int)surrogateIconDuration + SubstituteAnimDelay),
                new FuncIntervalAction(() => iconEntity.Set(_drawableIndex, _substituteIcons.GetSubstituteIconId(iconIndex.DrawableIndex)),
                    true),
                sound == null ? new EmptyIntervalAction(0) : new StopSoundAction(sound)
            ));
            return new ParallelInterval(actions);
        }

        private void SubstituteOnBigIcon()
        {
            var drawableIndex = _reelsGame.ReelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.DrawableIndex);
            // The stopped entity at reel 2, row 2 is set to icon 32, then every entity with the
            // substitute marker is removed.
            _reelsGame.ReelEngine.GetStopedEntity(2, 2).Set(drawableIndex, 32);
            _engine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
        }
    }
}
