/*
 * Runs the free-spin progressive feature: progressive icons on the reels turn into coins that fly
 * to unlock targets, and further slots and wild reels open as progress grows. Game-state hooks
 * switch reel engines, darkening, targets, counters, wild reels and music on entering, restoring
 * and leaving free spins. Run asks the parser for the new icons, then builds and plays one action
 * sequence from them. Coin-flight events from the animation provider return fly objects to their
 * pool and update the counters. Initialize must be paired with Unsubscribe so the three event
 * handlers are removed.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.Machine;
using static TelmeRia.Slot.Slot.Slot119.FreeSpins.Slot119MusicSwitcher;

namespace TelmeRia.Slot.Slot.Slot119.FreeSpins
{
    internal class Slot119ProgressiveComponent : Slot119BaseProgressiveComponent {
        public Slot119ProgressiveComponent(int[] freeSpinsSlotsPassOrder, int freeSpinsProgressiveIconId, int freeSpinsProgressiveIconFakeId, int iconFlyDelay) : base(freeSpinsSlotsPassOrder, freeSpinsProgressiveIconId, freeSpinsProgressiveIconFakeId, iconFlyDelay) {}

        public override void Initialize() {
            base.Initialize();
            // These handlers hook into provider events, so every subscription here has a matching
            // removal in Unsubscribe.
            AnimationActionsProvider.OnCoinFlyStarted += OnCoinFlyStarted;
            AnimationActionsProvider.OnCoinFlyEnded += OnCoinFlyEnded;
            FlyObjectProvider.OnAllObjectsReturn += OnAllObjectsReturn;
        }

        public override void Unsubscribe() {
            AnimationActionsProvider.OnCoinFlyStarted -= OnCoinFlyStarted;
            AnimationActionsProvider.OnCoinFlyEnded -= OnCoinFlyEnded;
            FlyObjectProvider.OnAllObjectsReturn -= OnAllObjectsReturn;
            // Handlers are removed before the base tears down. This mirrors Initialize, which
            // subscribes after the base setup.
            base.Unsubscribe();
        }

        protected virtual void OnCoinFlyStarted(GameComponent obj, Slot119FlyTarget target) {}

        protected virtual void OnCoinFlyEnded(ControlNode obj, Slot119FlyTarget target) {
            // The coin object goes back to the pool that CreateAnimationActions pops from. The
            // target's progress then refreshes both the more-to-unlock display and the counter.
            FlyObjectProvider.Push(obj);
            FlyTargetProvider.UpdateMoreToUnlock(target.Progress);
            ProgressiveUpdater.UpdateProgressiveCounter(target.Progress);
        }

        protected virtual void OnCoinsFlyStarted() {}

        protected virtual void OnCoinsFlyEnded() {}

        private void OnAllObjectsReturn() {
            // Reads the latest response, since this check runs only once every flown object is
            // back in the pool.
            var current = GameStateMachine.Stop.CurrentResponse;
            if (ProgressiveStateHelper.IsEndOfProgressReached(current)) {
                OnEndOfProgressReached();
            }
        }
        
        protected override void OnGameStart(SpinResponse current, SpinResponse previous) {
            base.OnGameStart(current, previous);
            // Rebuilds the whole free-spin layout from the response the game starts with, so
            // engines, targets, counter, wild reels and music match a game entered mid free spins.
            SlotSwitcher.SwitchEngines(current);
            SlotSwitcher.SwitchDarkening(current);
            FlyTargetProvider.CollectFlyTargets();
            FlyTargetProvider.InitFreeFlyTargets(current);
            FlyTargetProvider.UpdateMoreToUnlock();
            ProgressiveUpdater.UpdateProgressiveCounterVisible(current);
            ProgressiveUpdater.UpdateProgressiveCounter(current);
            SmartFakeReelsProvider.InitSmartFakeReels(current);
            SoundSwitcher.InitMusic(current);
        }

        protected override void OnAutoSpinsStart() {
            SoundSwitcher.PlayAutoSpinMusic();
        }

        protected override void OnAutoSpinsEnd() {
            SoundSwitcher.StopAutoSpinMusic();
        }
        
        protected override void OnFreeSpinsStart(SpinResponse current) {
            base.OnFreeSpinsStart(current);
            SlotSwitcher.SwitchEngines(current);
            SlotSwitcher.SwitchDarkening(current);
            FlyTargetProvider.InitFreeFlyTargets(current);
            FlyTargetProvider.InitMoreToUnlock();
            SmartFakeReelsProvider.DisableAllWildReels();
            // The auto-spin loop is stopped first so it does not overlap the free-spin opening
            // track.
            SoundSwitcher.StopAutoSpinMusic();
            SoundSwitcher.PlayMusic(FreeSpinsMusic.FsStartMusic);
        }
        
        protected override void OnBeforeFreeSpinsEnd(SpinResponse current) {
            base.OnBeforeFreeSpinsEnd(current);
            FlyObjectProvider.RemoveFlyObjects();
            SoundSwitcher.StopMusic();
        }

        protected override void OnFreeSpinsEnd(SpinResponse current) {
            base.OnFreeSpinsEnd(current);
            // Picks the engines from the stopped state's current response rather than from the
            // argument.
            SlotSwitcher.SwitchEngines(GameStateMachine.Stop.CurrentResponse);
            ProgressiveUpdater.HideProgressivePanel();
            SmartFakeReelsProvider.DisableAllWildReels();
            
            // Auto-spin music resumes only if auto spins are still running once free spins are
            // over.
            if (MachineEnvironment.SlotState.IsAutospins) {
                SoundSwitcher.PlayAutoSpinMusic();
            }
        }

        private void OnFirstSlotOpened() {
            SmartFakeReelsProvider.EnableWildReels(1);
            SoundSwitcher.PlayMusic(FreeSpinsMusic.FirstMusic);
        }

        private void OnSecondSlotOpened() {
            // Moves the counter to the value from GetLastProgressSize before two wild reels are
            // enabled.
            ProgressiveUpdater.UpdateProgressiveCounter(FlyTargetProvider.GetLastProgressSize());
            SmartFakeReelsProvider.EnableWildReels(2);
            SoundSwitcher.PlayMusic(FreeSpinsMusic.SecondMusic);
        }

        private void OnEndOfProgressReached() {
            ProgressiveUpdater.HideProgressivePanel();
            SmartFakeReelsProvider.EnableWildReels(3);
            SlotSwitcher.OnEndOfProgressReached();
            SoundSwitcher.PlayMusic(FreeSpinsMusic.ThirdMusic);
        }

        /// <summary>
        /// Builds one sequence that flies every progressive icon and splits the flights into
        /// batches at each slot opening. Icons within a batch run in parallel but start after a
        /// growing delay. When the icon just handled opens the first or second slot, the batch is
        /// closed and followed by that slot's open animation, its callback and the follow-up
        /// animations. Example with ProgressiveIconFlyDelay 100: icons get delays 0, 100 and 200.
        /// If the second icon opens the first slot, batch one is {0, 100}. The third icon then
        /// starts the next batch with delay 100, because the reset to 0 comes before the increment.
        /// </summary>
        private AbstractIntervalAction CreateAnimationActions(List<IconAnimationInfo> icons) {
            int flyDelay = 0;
            var iconActions = new List<AbstractIntervalAction>();
            var actionsList = new List<AbstractIntervalAction>();

            // The opened flags are read before any target is taken, so the checks below react only
            // to slots opened while this sequence is being built.
            bool firstOpened = FlyTargetProvider.IsFirstSlotOpened();
            bool secondOpened = FlyTargetProvider.IsSecondSlotOpened();
            var progress = ProgressiveStateHelper.GetProgressiveState(GameStateMachine.Stop.CurrentResponse);

            for (var i = 0; i < icons.Count; i++) {
                int reelEngineIndex = icons[i].ReelEngineIndex;
                
                for (var j = 0; j < icons[i].Icons.Count; j++) {
                    IconIndex icon = icons[i].Icons[j];
                    ControlNode flyObject = FlyObjectProvider.Pop();
                    // The opened checks below run right after this target is taken, so a slot
                    // counts as opened by the icon whose target was just fetched.
                    Slot119FlyTarget flyTarget = FlyTargetProvider.GetNextFlyTarget();
                    AbstractIntervalAction action = GetFlyAndSubstituteAction(icon, reelEngineIndex, flyObject, flyTarget, icons[i].HolderPosition, flyDelay);
                    
                    // A started callback heads every batch and is added together with the batch's
                    // first icon.
                    if (iconActions.Count == 0) {
                        actionsList.Add(new FuncIntervalAction(OnCoinsFlyStarted));
                    }
                    
                    iconActions.Add(action);

                    if (!firstOpened && FlyTargetProvider.IsFirstSlotOpened()) {
                        flyDelay = 0;
                        firstOpened = true;
                        actionsList.Add(new ParallelInterval(iconActions));
                        actionsList.Add(new FuncIntervalAction(OnCoinsFlyEnded));
                        actionsList.Add(AnimationActionsProvider.GetOpenFirstSlotAnimation(progress));
                        actionsList.Add(new FuncIntervalAction(OnFirstSlotOpened));
                        actionsList.Add(FlyTargetProvider.GetInitMoreToUnlockAnimation());
                        actionsList.Add(AnimationActionsProvider.GetEnableSecondSlotAnimation());
                        iconActions.Clear();
                    } else if (!secondOpened && FlyTargetProvider.IsSecondSlotOpened()) {
                        flyDelay = 0;
                        secondOpened = true;
                        actionsList.Add(new ParallelInterval(iconActions));
                        actionsList.Add(new FuncIntervalAction(OnCoinsFlyEnded));
                        actionsList.Add(AnimationActionsProvider.GetOpenSecondSlotAnimation(progress));
                        actionsList.Add(new FuncIntervalAction(OnSecondSlotOpened));
                        actionsList.Add(ProgressiveUpdater.GetShowProgressivePanelAnimation());
                        iconActions.Clear();
                    }

                    flyDelay += ProgressiveIconFlyDelay;
                }
            }

            // Closes the trailing batch with whatever icons came after the last slot opening.
            actionsList.Add(new ParallelInterval(iconActions));
            actionsList.Add(new FuncIntervalAction(OnCoinsFlyEnded));
            return new SequenceInterval(actionsList);
        }

        /// <summary>
        /// Per icon: wait the delay, swap the reel icon, play a rotating coin-start sound, fly the
        /// object to its target, then play the landing sound.
        /// </summary>
        protected virtual AbstractIntervalAction GetFlyAndSubstituteAction(IconIndex icon, int reelEngineIndex, ControlNode flyObject, Slot119FlyTarget flyTarget, Vector2D holderPosition, int delay) {
            return new SequenceInterval(
                new DelayAction(delay),
                AnimationActionsProvider.GetSubstituteAction(reelEngineIndex, icon),
                new FuncIntervalAction(() => SoundSwitcher.PlayCoinFlyStartSound()),
                AnimationActionsProvider.GetFlyingObjectsAnimation(reelEngineIndex, flyObject, flyTarget, icon, holderPosition),
                new FuncIntervalAction(() => SoundSwitcher.PlayCoinFlyEndSound()));
        }

        public override void Run(Awaiter<bool> awaiter = null) {
            var current = GameStateMachine.Stop.CurrentResponse;
            var previous = GameStateMachine.Stop.PreviousResponse;
            // Coins fly only when both responses exist and the previous spin was already in free
            // spins.
            if (current == null || previous == null || previous.FreeSpins.Count == 0) {
                return;
            }
            
            List<IconAnimationInfo> icons = ProgressiveParser.GetProgressiveIcons(current, previous);
            if (icons == null) {
                return;
            }

            // The awaiter's reference is taken before anything starts and released once, when the
            // whole sequence reports Done.
            awaiter?.AddRef();
            var action = CreateAnimationActions(icons);
            // Stops whatever the activator was running before starting one for the new sequence.
            GetActionActivator().Stop();
            GetActionActivator(action).Start();
            EventUtils.SubscribeFireOnceEvent(
                a => action.Done += a,
                a => action.Done -= a,
                () => awaiter?.Release());
        }
    }
}
