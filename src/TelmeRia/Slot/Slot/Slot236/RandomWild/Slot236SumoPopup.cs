/*
 * Drives the sumo popup's state machine. Show plays the intro and then raises IntroEntered.
 * GetMoveAction builds a walk from the reel it last moved to up to the asked one and remembers the
 * new reel at once, so moves must be built in the order they will play.
 */
using System;
using System.Collections.Generic;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot236.RandomWild
{
    /// <summary>
    /// The sumo that walks over the reels placing random wilds: its intro ("intro", then IntroEntered),
    /// its walk reel by reel ("reel_{n}", one step each MoveStepDelay ms) and its win states ("win_{n}").
    /// </summary>
    [SlotResource("slot/popups/sumo/scene.object")]
    public class Slot236SumoPopup : UiControl
    {
        /// <summary>
        /// The reel reached by the last built move; it starts at 0.
        /// </summary>
        private int _reel;

        public event Action IntroEntered;

        public int MoveStepDelay { get; set; }

        public Slot236SumoPopup(AbstractNode rootNode) : base(rootNode)
        {
        }

        public async void Show()
        {
            await _sceneObject.PostStateMachineEventAsync("intro");
            IntroEntered?.Invoke();
        }

        public AbstractIntervalAction GetMoveAction(int reel)
        {
            var steps = new List<AbstractIntervalAction>();
            // From reel 1 to reel 3, direction is 1, so the steps post reel_2 then reel_3, each
            // followed by a MoveStepDelay wait. A move to the same reel gives direction 0 and an
            // empty sequence.
            var direction = Math.Sign(reel - _reel);
            for (var step = _reel + direction; direction != 0 && step != reel + direction; step += direction)
            {
                var state = string.Format("reel_{0}", step);
                steps.Add(new FuncIntervalAction(() => _sceneObject.PostStateMachineEvent(state), true));
                steps.Add(new EmptyIntervalAction(MoveStepDelay));
            }
            _reel = reel;
            return new SequenceInterval(steps);
        }

        public AbstractIntervalAction GetWinAction(int index)
        {
            return _sceneObject.PostStateMachineEventAndWait(string.Format("win_{0}", index)) ?? new EmptyIntervalAction();
        }
    }
}
