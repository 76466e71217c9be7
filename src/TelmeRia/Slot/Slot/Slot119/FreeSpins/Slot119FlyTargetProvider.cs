/*
 * Tracks where progressive coins should land during free spins and the "more to unlock" counter.
 * CollectFlyTargets scans the scene for numbered background holders, each holding numbered coin
 * slots with matching placeholders. InitFreeFlyTargets then queues the slots not yet filled for
 * the current progress and sets every slot's visual state. GetNextFlyTarget hands out free slots
 * from the first holder, then the second, then a default target with a counting-down progress
 * value. The unlock counter text reads the same queues.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Utils;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot119.FreeSpins
{
    public class Slot119FlyTargetProvider
    {
        private const string FsInstructionName = "fs_instructions";
        private const string DefaultCoinsSlotName = "coins_21";
        private const string DefaultFlyTargetName = "coins_placeholder";
        private const string CoinsCounterName = "coins_counter";

        private const string BgTemplate = "bg_{0}";
        private const string CoinsPlaceholderTemplate = "coins_placeholder_{0}";

        /// <summary>
        /// Indexes into the per-holder lists: holder bg_1 is index 0 and bg_2 is index 1.
        /// </summary>
        private const int FirstDisabledSlotIndex = 0;
        private const int SecondDisabledSlotIndex = 1;

        private readonly GameComponent _scene;
        private readonly ControlNode _defaultCoinsSlot;
        private readonly AbstractNode _defaultFlyTarget;
        private readonly AbstractTextRendererNode _moreToUnlockText;
        
        /// <summary>
        /// One list per holder, in the order found, with targets ordered by their 1-based number.
        /// The free queues run parallel to these lists, one per holder.
        /// </summary>
        private readonly List<List<Slot119FlyTarget>> _allFlyTargets = new List<List<Slot119FlyTarget>>();
        private readonly List<Queue<Slot119FlyTarget>> _freeFlyTargets = new List<Queue<Slot119FlyTarget>>();

        protected readonly Slot119ProgressiveStateHelper ProgressiveStateHelper;

        /// <summary>
        /// Progress size left after subtracting all scene targets. _lastProgressValue is the
        /// starting point for the default targets' countdown.
        /// </summary>
        private int _lastProgressSize;
        private int _lastProgressValue;

        public Slot119FlyTargetProvider(GameComponent scene, Slot119ProgressiveStateHelper progressiveStateHelper)
        {
            _scene = scene;
            ProgressiveStateHelper = progressiveStateHelper;
            var instructions = scene.FindById<AbstractNode>(FsInstructionName);

            _defaultCoinsSlot = instructions.FindById<ControlNode>(DefaultCoinsSlotName);
            _defaultFlyTarget = instructions.FindById<AbstractNode>(DefaultFlyTargetName);

            _moreToUnlockText = scene
                .FindById<AbstractNode>(CoinsCounterName)
                .FindById<AbstractTextRendererNode>("txt");
        }

        /// <summary>
        /// Scans bg_1, bg_2, … under "dimmed_top_slot" until one is missing, adding a target list
        /// and an empty queue for each holder. It must run before InitFreeFlyTargets and before any
        /// index-0/1 accessor.
        /// </summary>
        public void CollectFlyTargets()
        {
            var coinsHolder = _scene.FindById<AbstractNode>("dimmed_top_slot");

            var index = 1;
            while (true)
            {
                var holder = coinsHolder.FindById<AbstractNode>(string.Format(BgTemplate, index));
                if (holder == null)
                {
                    break;
                }
                
                _allFlyTargets.Add(GetTargets(holder, "coins_{0}", CoinsPlaceholderTemplate));
                _freeFlyTargets.Add(new Queue<Slot119FlyTarget>());
                ++index;
            }            
        }

        /// <summary>
        /// Pairs the slot node template1 N with the placeholder template2 N for N = 1, 2, … and
        /// stops at the first N where either is missing; Progress is N within the holder.
        /// </summary>
        protected virtual List<Slot119FlyTarget> GetTargets(AbstractNode holder, string template1,
            string template2)
        {
            var targets = new List<Slot119FlyTarget>();
            var index = 1;
            while (true)
            {
                var machineCoin = holder.FindById<ControlNode>(string.Format(template1, index));
                var flyObjectPosition = holder.FindById<AbstractNode>(string.Format(template2, index));
                if (machineCoin == null || flyObjectPosition == null)
                {
                    break;
                }
                targets.Add(new Slot119FlyTarget {Progress = index, CoinsSlot = machineCoin, FlyObjectTarget = flyObjectPosition});
                ++index;
            }
                
            return targets;
        }
        
        /// <summary>
        /// Example: holders of 3 and 4 targets, progressiveSize 10 and currentProgress 5. Running
        /// indexes 5 and 6 are still free, so the second holder queues its 3rd and 4th targets.
        /// _lastProgressSize becomes 10-3-4 = 3. Since 5 is not above 7, _lastProgressValue stays
        /// 3. With currentProgress 8 instead, it becomes 3-(8-7) = 2.
        /// </summary>
        public virtual void InitFreeFlyTargets(SpinResponse current)
        {
            // Queues are cleared first so repeated calls don't duplicate targets.
            _freeFlyTargets.ForEach(x => x.Clear());

            var state = ProgressiveStateHelper.GetProgressiveState(current);
            _lastProgressSize = state.progressiveSize;
            var totalIndex = 0;
            for (var i = 0; i < _allFlyTargets.Count; ++i)
            {
                for (var j = 0; j < _allFlyTargets[i].Count; ++j)
                {
                    if (totalIndex >= state.currentProgress)
                    {
                        _freeFlyTargets[i].Enqueue(_allFlyTargets[i][j]);
                    }

                    ++totalIndex;
                }

                _lastProgressSize -= _allFlyTargets[i].Count;
            }
            
            _lastProgressValue = _lastProgressSize;
            if (state.currentProgress > state.progressiveSize - _lastProgressSize)
            {
                _lastProgressValue = _lastProgressSize - (state.currentProgress - (state.progressiveSize - _lastProgressSize));
            }

            // Order matters: every slot is first shown as filled, then the free ones are reset to
            // empty holes.
            InitFlyTargetState(_allFlyTargets, "hole_with_coins");
            InitFlyTargetState(_freeFlyTargets, "hole");
        }

        protected virtual void InitFlyTargetState(IEnumerable<IEnumerable<Slot119FlyTarget>> targets, string state)
        {
            targets.ForEach(targetChain => targetChain.ForEach(target => target.CoinsSlot.PostStateMachineEvent(state)));
        }

        public bool IsFirstSlotOpened()
        {
            return _freeFlyTargets[FirstDisabledSlotIndex].Count == 0;
        }

        public bool IsSecondSlotOpened()
        {
            return _freeFlyTargets[SecondDisabledSlotIndex].Count == 0;
        }

        /// <summary>
        /// Once both queues are empty, each call builds a default target whose Progress is the
        /// pre-decremented _lastProgressValue, e.g. 3 gives 2, 1, 0 and keeps counting down on
        /// further calls.
        /// </summary>
        public Slot119FlyTarget GetNextFlyTarget()
        {
            if (_freeFlyTargets[FirstDisabledSlotIndex].Count > 0)
            {
                return _freeFlyTargets[FirstDisabledSlotIndex].Dequeue();
            }
            if (_freeFlyTargets[SecondDisabledSlotIndex].Count > 0)
            {
                return _freeFlyTargets[SecondDisabledSlotIndex].Dequeue();
            }
                
            return new Slot119FlyTarget
            {
                Progress = --_lastProgressValue,
                CoinsSlot = _defaultCoinsSlot,
                FlyObjectTarget = _defaultFlyTarget
            };
        }

        /// <summary>
        /// Counts the first holder's free slots while any remain, otherwise the second's.
        /// </summary>
        public virtual int GetCurrentMoreToUnlockCount()
        {
            return _freeFlyTargets[FirstDisabledSlotIndex].Count > 0 
                ? _freeFlyTargets[FirstDisabledSlotIndex].Count 
                : _freeFlyTargets[SecondDisabledSlotIndex].Count;
        }

        /// <summary>
        /// Full size of whichever holder is still locked: the first holder's size until it is fully
        /// open, then the second's.
        /// </summary>
        public virtual int GetInitialMoreToUnlockCount()
        {
            return IsFirstSlotOpened()
                ? _allFlyTargets[SecondDisabledSlotIndex].Count
                : _allFlyTargets[FirstDisabledSlotIndex].Count;
        }

        /// <summary>
        /// For example, an initial count of 4 and progress 1 show 3.
        /// </summary>
        protected virtual int GetUpdatedMoreToUnlockCount(int progress)
        {
            return GetInitialMoreToUnlockCount() - progress;
        }

        public int GetLastProgressSize()
        {
            return _lastProgressSize;
        }

        public void InitMoreToUnlock()
        {
            _moreToUnlockText.TextRenderer.Text = GetInitialMoreToUnlockCount().ToString();
        }

        /// <summary>
        /// Wraps the text update in an immediate action so it can be placed inside a sequence; the
        /// update action below works the same way.
        /// </summary>
        public AbstractIntervalAction GetInitMoreToUnlockAnimation()
        {
            return new FuncIntervalAction(InitMoreToUnlock, true);
        }

        public void UpdateMoreToUnlock()
        {
            _moreToUnlockText.TextRenderer.Text = GetCurrentMoreToUnlockCount().ToString();
        }

        public void UpdateMoreToUnlock(int progress)
        {
            _moreToUnlockText.TextRenderer.Text = GetUpdatedMoreToUnlockCount(progress).ToString();
        }
        
        public AbstractIntervalAction GetUpdateMoreToUnlockAnimation()
        {
            return new FuncIntervalAction(UpdateMoreToUnlock, true);
        }
    }
}
