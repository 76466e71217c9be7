/*
 * Keeps a single overlay icon stuck at one fixed reel cell instead of the indexes the response
 * lists. It also defers removal: the unstick override does nothing, so the icon stays until
 * GetEffectAction plays its win state. GetIconState records the state chosen while sticking so the
 * win animation uses the same id. Once the parallel win action reports Done, the handler waits a
 * set delay and then runs the base removal.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Components.ReelsEffects;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.Slot.Slot204.Icon.Sticky.Control;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Ext.Utils;

namespace TelmeRia.Slot.Slot.Slot204.Icon.Sticky
{
    internal class Slot204GiantStickyIconComponent : Slot204OverlayStickyIconComponent<Slot204ReSpinStickyIconControl>, IReelsEffect
    {
        private readonly Point _stickyPosition;
        private readonly int _effectPostUnstickDuration;
        private int _currentState;

        public Slot204GiantStickyIconComponent(int regularEngineIndex, IReadOnlyDictionary<int, int> jackpotIconStates, IActivityEngineDetector stickyDetector, Vector2D stickyPosition, int effectPostUnstickDuration = 1250) 
            : base(regularEngineIndex, jackpotIconStates, stickyDetector)
        {
            // Converted once here; X is used as the reel and Y as the line.
            _stickyPosition = stickyPosition.ToPoint();
            _effectPostUnstickDuration = effectPostUnstickDuration;
        }

        protected override IList<IconIndex> GetStickyIndexes()
        {
            // The drawable id is read from the current view reels at that cell, so the icon's
            // value and state follow whatever symbol landed there.
            var iconIndex = new IconIndex(_stickyPosition.X, _stickyPosition.Y,
                CurrentResponse.ViewReels[_stickyPosition.X][_stickyPosition.Y], true);
            return new List<IconIndex> {iconIndex};
        }

        protected override void UnstickIcons()
        {
            // We do nothing. Unstick happens in GetEffectAction
        }

        protected override int GetIconState(int iconId)
        {
            // Cached so GetEffectAction can replay it; because GetStickyIndexes returns one index,
            // this is that icon's state.
            return _currentState = base.GetIconState(iconId);
        }

        public AbstractIntervalAction GetEffectAction()
        {
            // With nothing stuck, an empty action is returned so callers can always run the
            // result.
            AbstractIntervalAction action = new EmptyIntervalAction();
            if (StickyIcons.Count > 0)
            {
                action = new ParallelInterval(StickyIcons.Select(i => i.Value.SetWinStateAndWait(_currentState)).ToArray());
                
                // Subscribed to fire once, so a single Done event leads to one delayed removal;
                // the delay is the constructor's effectPostUnstickDuration, 1250 by default.
                EventUtils.SubscribeFireOnceEvent(e => action.Done += e, e => action.Done -= e, async () =>
                {
                    await GameTimer.Wait(_effectPostUnstickDuration);
                    // Calls the base method directly because this class's override does nothing.
                    base.UnstickIcons();
                });
            }

            return action;
        }
    }
}
