/*
 * Specializes the base progressive chest component for this slot. It builds Slot242Chest objects
 * and replaces the coin flight with an empty action. Each chest's animation runs the chest actions
 * in parallel, then reads progressive states from CurrentResponse, then plays the substitute
 * actions alongside the chest update. The update is produced by a factory lambda that comes after
 * the parse step in the sequence.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Slot.Slot142.RandomWild;
using TelmeRia.Slot.Slot.Slot125;
using TelmeRia.Slot.Slot.Slot237.ProgressiveChests;
using TelmeRia.Slot.SlotCommon.Slot237;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot242.ProgressiveChests
{
    internal class Slot242ProgressiveChestComponent : Slot237ProgressiveChestComponent
    {
        /// <summary>
        /// Wait passed to DelayAction before the chest step changes; its unit is whatever
        /// DelayAction expects.
        /// </summary>
        protected const int DelayBeforeChestUpdate = 1000;

        #region Constructor

        public Slot242ProgressiveChestComponent(ISlot237ChestConfig chestConfig, IIconReplaceRule iconReplaceRule) : base(chestConfig, iconReplaceRule)
        {
        }

        #endregion

        #region Protected Methods

        protected override ISlotChest CreateChest(AbstractNode chestHolder, Slot125FlyingObjectActivatorBase flyingObjectActivator,
            int chestId, int progressiveId, int wildId)
        {
            var chest = new Slot242Chest(chestHolder, flyingObjectActivator, chestId, progressiveId, wildId);
            // The chest is initialized here so callers receive a chest that is ready to use.
            chest.Initialize();
            return chest;
        }

        protected override AbstractIntervalAction GetChestAnimations(ISlotChest chest, List<IconIndex> wilds, List<AbstractIntervalAction> chestActions, List<AbstractIntervalAction> substituteActions)
        {
            // Parsing sits between the two parallel groups, so the chest's progressive state is
            // updated before the update animation that reads it is built.
            return new SequenceInterval(
                new ParallelInterval(chestActions),
                new FuncIntervalAction(() => chest.ParseProgressiveStates(CurrentResponse), true),
                new ParallelInterval(
                    new ParallelInterval(substituteActions),
                    new OnceFactoredLazyAction(() =>
                    {
                        return GetChestUpdateAnimation(chest, wilds);
                    })
                ));
        }

        protected override AbstractIntervalAction GetCoinFlyAnimation(ISlotChest chest, IconIndex wild)
        {
            // The coin flight is replaced by a zero-length action, so sequences built from it
            // still run but show nothing.
            return new EmptyIntervalAction(0f);
        }

        protected override AbstractIntervalAction GetChestUpdateAnimation(ISlotChest chest, List<IconIndex> wilds)
        {
            // With no wilds there is nothing to update, so the delay and the step change are
            // skipped entirely.
            if (wilds.Count == 0)
            {
                return new EmptyIntervalAction(0f);
            }
            // Order is delay, then SetChestStep(false), then the base update animation for the
            // same wilds.
            return new SequenceInterval(
                new DelayAction(DelayBeforeChestUpdate),
                chest.SetChestStep(false),
                base.GetChestUpdateAnimation(chest, wilds));
        }

        #endregion
    }
}
