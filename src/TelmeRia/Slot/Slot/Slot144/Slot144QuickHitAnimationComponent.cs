/*
 * Plays a jackpot ladder animation when enough bonus icons land. Run counts the configured icon
 * ids across SpinResult.viewReels and, at five or more, builds a timed sequence on an activator
 * driven by the game's frame pulse. The sequence lights the frame and lamp glows, sends a trigger
 * to the jackpot items, raises items up to the reached level and then returns the glows to
 * default. Rapid-fire events move or reset the reached level (_animItemsCount), which Run also
 * sets, and BonusFinished resets every item. Initialize must run before Run or either handler,
 * because it creates the activator and looks up the scene components.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Slot.Components;
using static TelmeRia.Slot.SlotCommon.Slot144.SlotEvents;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot144
{
    class Slot144QuickHitAnimationComponent : ListenerSlotComponent, IListener<BonusFinished>, IListener<BonusRapidFireTriggeredEvent>, IRunnerComponent
    {
        protected const string JackpotAnimActiveTop1StateId = "active_top_1";
        protected const string JackpotAnimActiveTop2StateId = "active_top_2";
        protected const string JackpotAnimTriggerStateId = "trigger";
        protected const string JackpotAnimRfLandStateId = "rf_land";
        /// <summary>
        /// Five icons map to level index 0, and each extra icon moves one jackpot item higher; for
        /// example, 7 icons give level 2.
        /// </summary>
        protected const int MinBonusIconsForWin = 5;

        private const int WaitAnimationTime = 1000;
        private const int AnimationTimeOffset = 167;

        /// <summary>
        /// Number of scene components jackpot_0 … jackpot_{n-1} looked up in Initialize. The
        /// computed level indexes _jackpotItems directly, so it has to stay below this count.
        /// </summary>
        private readonly int _jackpotItemsCount;
        private readonly IList<int> _iconIds;

        private GameComponent _frameGlow;
        private GameComponent _lampGlow;

        /// <summary>
        /// Current jackpot level index. GetQuickHitAction sets it, rapid-fire events move it, and
        /// GetTriggerActions reads it to choose the item that gets active_top_1.
        /// </summary>
        protected int _animItemsCount;
        protected ActionActivator _quickHitActivator;
        protected List<GameComponent> _jackpotItems;

        public Slot144QuickHitAnimationComponent(int jackpotItemsCount, IList<int> iconIds)
        {
            _jackpotItemsCount = jackpotItemsCount;
            _iconIds = iconIds;
        }

        public override void Initialize()
        {
            base.Initialize();

            MachineEnvironment.SlotScene.ActiveChanged += SlotSceneActiveChanged;

            // The activator is paused whenever the slot scene is inactive (see
            // SlotSceneActiveChanged).
            _quickHitActivator = new ActionActivator(MachineEnvironment.Game.FramePulse);
            _jackpotItems = new List<GameComponent>();
            for (int i = 0; i < _jackpotItemsCount; i++)
            {
                // Items are stored in id order, so a level index selects the matching
                // jackpot_{level} component.
                var jackpotItem = (GameComponent)MachineEnvironment.GameScene.FindById($"jackpot_{i}");

                _jackpotItems.Add(jackpotItem);
            }
            _frameGlow = MachineEnvironment.GameScene.FindById("frame_glow");
            _lampGlow = MachineEnvironment.GameScene.FindById("lamp_glow");
        }

        public override void Deinitialize()
        {
            _quickHitActivator?.Stop();

            MachineEnvironment.SlotScene.ActiveChanged -= SlotSceneActiveChanged;

            base.Deinitialize();
        }

        private void SlotSceneActiveChanged(GameComponent obj)
        {
            _quickHitActivator.Pause = !MachineEnvironment.SlotScene.Active;
        }

        public void Run(Awaiter<bool> awaiter)
        {
            var iconsCount = CalculateBonusIconsCount();
            // Below five icons nothing is scheduled, and the awaiter is left untouched.
            if (iconsCount < MinBonusIconsForWin)
                return;

            _quickHitActivator.Action = GetQuickHitAction(iconsCount);
            _quickHitActivator.Start();
        }

        protected AbstractIntervalAction GetQuickHitAction(int iconsCount)
        {
            var actions = new List<AbstractIntervalAction>();
            // Level is the icon count minus five; for example, 6 icons give level 1.
            _animItemsCount = iconsCount - MinBonusIconsForWin;

            actions.Add(new FuncIntervalAction(() => _frameGlow.PostStateMachineEvent("active")));
            actions.Add(new FuncIntervalAction(() => _lampGlow.PostStateMachineEvent("active")));

            // Built after _animItemsCount is set, because GetTriggerActions reads it.
            var triggerActions = GetTriggerActions();

            actions.Add(triggerActions);

            // The loop is inclusive: items 0 through level each get an event, and only the item at
            // the level gets active_top_2. Each step pairs its event with a wait of 167*i ms, and
            // the steps run one after another in the sequence.
            for (int i = 0; i <= _animItemsCount; i++)
            {
                var localI = i;
                var localState = localI == _animItemsCount ? JackpotAnimActiveTop2StateId : "active";
                actions.Add(new ParallelInterval(
                    new EmptyIntervalAction(AnimationTimeOffset * localI),
                    new FuncIntervalAction(() => _jackpotItems[localI].PostStateMachineEvent(localState))));
            }

            // Holds for 167 ms times the level plus the length of active_top_2 on the top item,
            // then a further 1000 ms before the glows reset.
            actions.Add(new EmptyIntervalAction(AnimationTimeOffset * _animItemsCount +
                                                _jackpotItems[_animItemsCount].FindStateDuration(JackpotAnimActiveTop2StateId)));
            actions.Add(new EmptyIntervalAction(WaitAnimationTime));
            actions.Add(new FuncIntervalAction(() => _frameGlow.PostStateMachineEvent("default")));
            actions.Add(new FuncIntervalAction(() => _lampGlow.PostStateMachineEvent("default")));

            return new SequenceInterval(actions);
        }

        /// <summary>
        /// Every item is handled in one parallel group. The item at the current level is sent
        /// active_top_1 through PostStateMachineEventAndWait, and all other items get an instant
        /// trigger event.
        /// </summary>
        protected virtual AbstractIntervalAction GetTriggerActions()
        {
            var actions = new List<AbstractIntervalAction>();

            for (int i = 0; i < _jackpotItemsCount; i++)
            {
                var localI = i;

                actions.Add(localI == _animItemsCount
                    ? _jackpotItems[localI].PostStateMachineEventAndWait(JackpotAnimActiveTop1StateId, 0)
                    : new FuncIntervalAction(() =>
                        _jackpotItems[localI].PostStateMachineEvent(JackpotAnimTriggerStateId)));
            }

            return new ParallelInterval(actions);
        }

        private int CalculateBonusIconsCount()
        {
            // Counts every cell of every reel whose id appears in _iconIds. Duplicate ids in
            // _iconIds do not double-count, because the check uses Contains.
            var viewReels = SpinResult.viewReels;

            var count = 0;
            for (var i = 0; i < viewReels.Count; i++)
            {
                for (var j = 0; j < viewReels[i].Count; j++)
                {
                    if (_iconIds.Contains(viewReels[i][j]))
                        count++;
                }
            }

            return count;
        }

        public virtual void Handle(BonusFinished message)
        {
            // Resets only the jackpot items; the frame and lamp glows are not touched here.
            for (int i = 0; i < _jackpotItemsCount; i++)
            {
                var localI = i;
                _jackpotItems[localI].PostStateMachineEvent("default");
            }
        }

        public virtual void Handle(BonusRapidFireTriggeredEvent message)
        {
            // Once cancellation has been requested, the event is ignored and the level is left
            // unchanged.
            if (MachineEnvironment.CancellationTokenSource.IsCancellationRequested)
                return;

            // The level goes up by one before the branch. A negative ItemsCount means one step:
            // the previous item plays rf_land, and the new item plays active_top_1 then
            // active_top_2. For example, going from level 1 to 2, item 1 lands and item 2 rises.
            _animItemsCount++;
            if (message.ItemsCount < 0)
            {
                _quickHitActivator.Action = new SeriesAction(
                    new FuncIntervalAction(() =>
                        _jackpotItems[_animItemsCount - 1].PostStateMachineEvent(JackpotAnimRfLandStateId)),
                    _jackpotItems[_animItemsCount].PostStateMachineEventAndWait(JackpotAnimActiveTop1StateId, 0),
                    _jackpotItems[_animItemsCount].PostStateMachineEventAndWait(JackpotAnimActiveTop2StateId, 0)
                    );
            }
            else
            {
                // A non-negative count replaces the level outright. MinBonusIconsForWin is added
                // back because GetQuickHitAction subtracts it again.
                _animItemsCount = message.ItemsCount;
                _quickHitActivator.Action = GetQuickHitAction(_animItemsCount + MinBonusIconsForWin);
            }

            _quickHitActivator.Start();
        }
    }
}
