/*
 * Builds the action timelines for the chests in this slot, reusing the Slot242 component and
 * overriding only how coins fly, how chests are created and how chest animations are ordered.
 * GetChestAnimations chains the chest actions, state parsing, icon substitution and chest update
 * into one sequence, and its lazy steps call GetChestUpdateAnimation and SetChestStep.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Slot.Slot125;
using TelmeRia.Slot.Slot.Slot142.RandomWild;
using TelmeRia.Slot.Slot.Slot237.ProgressiveChests;
using TelmeRia.Slot.SlotCommon.Slot237;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot266.ProgressiveChests {
    class Slot266ProgressiveChestComponent : Slot242.ProgressiveChests.Slot242ProgressiveChestComponent {
        const int DelayBeforeFly = 750;

        public Slot266ProgressiveChestComponent(ISlot237ChestConfig chestConfig, IIconReplaceRule iconReplaceRule)
            : base(chestConfig, iconReplaceRule) { }

        /// <summary>
        /// The delay runs first, then the flight starts. The trailing WaitAction holds the sequence
        /// until the flight callback sets Skip, so the sequence ends when the coin arrives rather
        /// than when it leaves.
        /// </summary>
        protected override AbstractIntervalAction GetCoinFlyAnimation(ISlotChest chest, IconIndex wild) {
            var waitAction = new WaitAction();
            return new SequenceInterval(
                new DelayAction(DelayBeforeFly),
                new FuncIntervalAction(() => chest.StartFlying(wild.Reel, wild.Line, () => waitAction.Skip = true), true),
                waitAction
            );
        }

        protected override ISlotChest CreateChest(AbstractNode chestHolder, Slot125FlyingObjectActivatorBase flyingObjectActivator, int chestId, int progressiveId, int wildId) {
            var chest = new Slot266Chest(chestHolder, flyingObjectActivator, chestId, progressiveId, wildId);
            // Initialize is called here, so every chest is set up before the base component
            // receives it.
            chest.Initialize();
            return chest;
        }

        // 先打开宝箱传铜钱，再同时替换图标和更新宝箱奖池，最后推进宝箱阶段
        protected override AbstractIntervalAction GetChestAnimations(ISlotChest chest,
            List<IconIndex> wilds, List<AbstractIntervalAction> chestActions, List<AbstractIntervalAction> substituteActions) {
            // Progressive states are parsed from CurrentResponse after every chest action
            // finishes. The update animation is built lazily, so it is constructed only when that
            // step runs, after the parse.
            return new SequenceInterval(
                //打开宝箱，传铜钱
                new ParallelInterval(chestActions),
                new FuncIntervalAction(() => chest.ParseProgressiveStates(CurrentResponse), true),
                //铜钱替换图标
                new ParallelInterval(
                new ParallelInterval(substituteActions),
                //更新宝箱奖池表现
                new OnceFactoredLazyAction(() => GetChestUpdateAnimation(chest, wilds))
                ),
                new OnceFactoredLazyAction(() => chest.SetChestStep(true))
            );
        }

        protected override AbstractIntervalAction GetChestUpdateAnimation(ISlotChest chest, List<IconIndex> wilds) {
            // With no wilds the chest shows no update, and the zero-length action lets the
            // sequence move straight on to the step change.
            if (wilds.Count == 0)
                return new EmptyIntervalAction(0f);

            // The chest update plays only after a 1000 delay.
            return new SequenceInterval(new DelayAction(1000), chest.GetUpdateAnimation());
        }
    }
}
