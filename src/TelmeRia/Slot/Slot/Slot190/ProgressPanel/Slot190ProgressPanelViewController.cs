/*
 * Maps a level onto a fixed row of item views. A level shorter than the row uses its last
 * LevelSize items and hides the leading ones, and CurrentPoint and NextPoint turn a point index
 * into an item index by adding that offset. ChangeLevel resets the row for a snapshot. GoToPoint
 * builds the walk from the current point to a new one, ending in the bonus indicator and win
 * effect at the last item. Initialize must run first so the item list is filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static TelmeRia.Shared.Utils;
using TelmeRia.Slot.Components.ReelsEffects;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot190.ProgressPanel
{
    class Slot190ProgressPanelViewController
    {
        private const string BonusIndicatorPattern = "bonus_indicator_{0}";
        private readonly AbstractNode _panelContainer;

        private int _offset;
        private int _currentBasePoint;
        private int _level;
        private int _pointsCount;
        private readonly int _winEffectOverlay;
        private readonly IReelsEffect _winEffect;
        private ControlNode _bonusIndicator;

        private int CurrentPoint => _currentBasePoint + _offset;
        private int NextPoint => CurrentPoint + 1;
        private string CurrentShowState => $"level_{_level}";

        private readonly IList<Slot190ProgressItemController> _items = new List<Slot190ProgressItemController>();
        public AbstractNode TargetToFly => _items[NextPoint].ParticleTarget;

        public Slot190ProgressPanelViewController(AbstractNode panelContainer, IReelsEffect winEffect, int winEffectOverlay)
        {
            _panelContainer = panelContainer;
            _winEffect = winEffect;
            _winEffectOverlay = winEffectOverlay;
        }

        public void Initialize()
        {
            foreach (var view in _panelContainer.FindAllByPattern<ControlNode>("item_{0}"))
            {
                var itemController = new Slot190ProgressItemController(view, 0, 2, 500);
                itemController.Reset();
                _items.Add(itemController);
            }
        }

        public AbstractIntervalAction ChangeLevel(Slot190ProgressViewData data)
        {
            _level = data.LevelNumber;
            _pointsCount = data.LevelSize;
            // For example, 10 items and a level of 7 points give offset 3, so point 0 is item 3
            // and items 0 to 2 are hidden.
            _offset = _items.Count - _pointsCount;
            // Index is -1 at the start point, so NextPoint then equals the offset, which is the
            // level's first item.
            _currentBasePoint = data.CurrentPoint.Index;
            _bonusIndicator = _panelContainer.FindById<ControlNode>(string.Format(BonusIndicatorPattern, _level));

            Show();

            var changeLevelActions = _items.Select((t, i) => i < _offset ? new FuncIntervalAction(t.Hide) : t.Reset()).ToList();

            // Points up to and including the current one are already passed and get hidden; with
            // index 2 and offset 3, these are items 3, 4 and 5.
            for (var i = 0; i <= _currentBasePoint; i++)
            {
                changeLevelActions.Add(new FuncIntervalAction(_items[i + _offset].Hide));
            }

            if (!data.IsCleanStart)
            {
                changeLevelActions.Add(_items[NextPoint].InitialFire());
            }

            return new ParallelInterval(changeLevelActions);
        }

        public void Show() => _panelContainer.PostStateMachineEvent(CurrentShowState);

        public void Hide() => _panelContainer.PostStateMachineEvent("off");

        public AbstractIntervalAction UpdateAnimIndicator() => _items[NextPoint].RandomFire();

        public AbstractIntervalAction GoToPoint(Slot190ProgressPoint point)
        {
            // Asking for the same or an earlier point gives an empty action and leaves the state
            // untouched.
            if (point.Index <= _currentBasePoint)
            {
                return new EmptyIntervalAction(0);
            }

            var actionsToPoint = new List<AbstractIntervalAction>();
            var index = _currentBasePoint + 1;

            actionsToPoint.Add(_items[NextPoint].StartAnim());
            
            // Intermediate points play their animation and hide when it ends; the target point is
            // handled by GetAnimFinal instead.
            for (; index < point.Index; index++)
            {
                var item = _items[index + _offset];
                var anim = item.Anim();
                EventUtils.SubscribeFireOnceEvent( e => anim.Done += e, e => anim.Done -= e, item.Hide);
                actionsToPoint.Add(anim);
            }

            // The base point moves when the action is built, not when it plays, so later reads of
            // NextPoint already see the new point.
            _currentBasePoint = point.Index;
            actionsToPoint.Add(GetAnimFinal(point.WinAmount));
            return new SequenceInterval(actionsToPoint);
        }

        private AbstractIntervalAction GetAnimFinal(double winAmout)
        {
            var actions = new List<AbstractIntervalAction> { _items[CurrentPoint].AnimFinal(winAmout)};
            if (CurrentPoint == _items.Count - 1)
            {
                var bonusIndicatorAnim = _bonusIndicator.PostStateMachineEventAndWait("anim");
                // The win effect starts this long before the indicator ends. A 1200 ms indicator
                // with the 500 ms overlap gives a 700 ms delay, and an indicator shorter than the
                // overlap starts it at once.
                var bonusIndicatorDelay = Math.Max(0, bonusIndicatorAnim.DurationInMilliseconds - _winEffectOverlay);
                actions.Add(new ParallelInterval(bonusIndicatorAnim, 
                    new SequenceInterval(
                        new EmptyIntervalAction(bonusIndicatorDelay), 
                        _winEffect.GetEffectAction())));
            }

            return new SequenceInterval(actions);
        }
    }
}
