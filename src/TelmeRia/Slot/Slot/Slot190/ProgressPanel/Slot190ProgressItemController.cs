/*
 * Drives one item of a progress panel by posting named events to its scene state machine and
 * handing back interval actions for the caller to run. A fire level between the configured minimum
 * and maximum is kept in _currentAnimLevel and turned into an event name. Reset sets the minimum,
 * InitialFire sets one above it, and RandomFire can only raise the level. AnimFinal plays the
 * final burn and, in parallel, shows the shortened win text so it appears the overlay duration
 * before the burn ends.
 */
using System;
using Monosyne.Actions.Interval;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using Monosyne.Ext;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot190.ProgressPanel
{
    public class Slot190ProgressItemController
    {
        /// <summary>
        /// Formatted with the current level to name the state machine event; level 3 gives
        /// "fire_3".
        /// </summary>
        private const string AnimLevelPattern = "fire_{0}";
        private readonly ControlNode _itemObject;
        private readonly ControlNode _textHolder;
        private readonly TextRendererNode _text;
        private readonly int _minAnimLevel;
        private readonly int _maxAnimLevel;
        private readonly int _finalAnimOverlayDuration;

        private int _currentAnimLevel;

        public AbstractNode ParticleTarget { get; }

        /// <summary>
        /// finaAnimOverlayDuration is in milliseconds and is subtracted from the final burn
        /// duration in AnimFinal.
        /// </summary>
        public Slot190ProgressItemController(ControlNode itemObject, int minAnimLevel, int maxAnimLevel, int finaAnimOverlayDuration = 500)
        {
            _itemObject = itemObject;
            _minAnimLevel = minAnimLevel;
            _maxAnimLevel = maxAnimLevel;
            _finalAnimOverlayDuration = finaAnimOverlayDuration;
            ParticleTarget = _itemObject.FindById<AbstractNode>("spark_holder");
            _textHolder = _itemObject.FindById<ControlNode>("txt");
            _text = _itemObject.FindById<TextRendererNode>("progress_txt");
        }

        public AbstractIntervalAction Reset()
        {
            _currentAnimLevel = _minAnimLevel;
            return SetAnimLevel();
        }

        public AbstractIntervalAction InitialFire()
        {
            _currentAnimLevel = _minAnimLevel + 1;
            return SetAnimLevel();
        }

        public AbstractIntervalAction RandomFire()
        {
            // Draws a level above the minimum. If it is not higher than the current level, an
            // empty action is returned, so the fire never drops here.
            int animLevel = RandomUtils.Next(_minAnimLevel + 1, _maxAnimLevel + 1);
            if (animLevel <= _currentAnimLevel)
                return new EmptyIntervalAction();

            _currentAnimLevel = animLevel;
            return SetAnimLevel();
        }

        private AbstractIntervalAction SetAnimLevel()
        {
            return _itemObject.PostStateMachineEventAndWait(string.Format(AnimLevelPattern, _currentAnimLevel));
        }

        private AbstractIntervalAction SetWinText(double winAmount)
        {
            // Nothing is shown for zero, negative or NaN amounts, because the negated comparison
            // is true for NaN. Nothing is shown either when a text node was not found in the item.
            if (!(winAmount > 0) || _text == null || _textHolder == null)
                return new EmptyIntervalAction();

            _text.TextRenderer.Text = winAmount.ToShortenedString(3, 1, "#.#");
            return _textHolder.PostStateMachineEventAndWait("show_txt");
        }

        public AbstractIntervalAction StartAnim()
        {
            return _itemObject.PostStateMachineEventAndWait("burn_start");
        }

        public AbstractIntervalAction Anim()
        {
            return _itemObject.PostStateMachineEventAndWait("burn");
        }

        public AbstractIntervalAction AnimFinal(double winAmount)
        {
            AbstractIntervalAction animFinalAction = _itemObject.PostStateMachineEventAndWait("burn_final");
            // With a 1200 ms final burn and the default 500 ms overlay, the delay is 700 ms. A
            // burn shorter than the overlay clamps to 0, so the text starts at once.
            var delay = (float)Math.Max(animFinalAction.DurationInMilliseconds - _finalAnimOverlayDuration, 0);

            return new ParallelInterval(animFinalAction,
                new SequenceInterval(
                    new EmptyIntervalAction(delay),
                    SetWinText(winAmount)));
        }

        public void Hide()
        {
            // Unlike the other methods, this returns no action to wait on.
            _itemObject.PostStateMachineEvent("hide");
        }
    }
}
