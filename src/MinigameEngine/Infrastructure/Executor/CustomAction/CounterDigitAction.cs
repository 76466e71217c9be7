/*
 * Interval action that counts a number shown in one or more text components from a start value to
 * an end value over a duration. Each intermediate value is written with invariant-culture
 * thousands separators. The start is either fixed at construction or, with the end-only
 * constructors, read from the first text's current content when Begin runs. Update interpolates
 * linearly by elapsed time; once the value passes the end, it writes the exact end value and ends
 * the action.
 */
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MinigameEngine.Infrastructure.Executor.CustomAction
{
    public class CounterDigitAction : AbstractIntervalAction
    {
        private readonly List<GameComponent> _textSceneObjects;
        /// <summary>
        /// True for the end-only constructors; Begin then replaces StartValue with the number
        /// parsed from the first text.
        /// </summary>
        private readonly bool _startFromCurrent;
        private long _delta;
        private bool _isDone;
        private long _textValue;
        /// <summary>
        /// +1 when counting up or holding, -1 when counting down, so Update can use one comparison
        /// for both directions.
        /// </summary>
        private int _signCorrection;

        private CounterDigitAction(long start, long end, float duration)
        {
            UpdateStartValue(start, end);
            // Rounded to whole milliseconds, e.g. 999.6 becomes 1000.
            DurationInMilliseconds = (int)System.Math.Round(duration);
            _textSceneObjects = new List<GameComponent>();
            _startFromCurrent = false;
        }

        private CounterDigitAction(long end, float duration)
        {
            EndValue = end;
            DurationInMilliseconds = (int)System.Math.Round(duration);
            _textSceneObjects = new List<GameComponent>();
            _startFromCurrent = true;
        }

        public CounterDigitAction(IEnumerable<GameComponent> texts, long start, long end, float duration) : this(start, end, duration)
        {
            InitializeTexts(texts);
        }

        public CounterDigitAction(IEnumerable<GameComponent> texts, long end, float duration) : this(end, duration)
        {
            InitializeTexts(texts);
        }

        public CounterDigitAction(GameComponent text, long start, long end, float duration) : this(start, end, duration)
        {
            _textSceneObjects.Add(text);
        }

        public CounterDigitAction(GameComponent text, long end, float duration) : this(end, duration)
        {
            _textSceneObjects.Add(text);
        }

        public long StartValue { get; private set; }
        public long EndValue { get; private set; }

        private void InitializeTexts(IEnumerable<GameComponent> texts)
        {
            // Components that are not text components are dropped; the single-text constructors
            // add their component without this check.
            _textSceneObjects.AddRange(texts.Where(text => text.IsTextComponent()));
        }

        public override void Begin()
        {
            if (_startFromCurrent && _textSceneObjects.Count > 0)
            {
                // If parsing fails, currentValue is 0, so the count starts from zero. The allowed
                // styles accept grouped text such as "1,234", the same shape that Update writes.
                long.TryParse(_textSceneObjects.First().GetFormattedTextLine().Text, NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowThousands | NumberStyles.AllowTrailingWhite | NumberStyles.Integer, CultureInfo.InvariantCulture, out long currentValue);
                UpdateStartValue(currentValue, EndValue);
            }
            base.Begin();
        }

        private void UpdateStartValue(long start, long end)
        {
            StartValue = _textValue = start;
            EndValue = end;
            _delta = EndValue - StartValue;
            _signCorrection = _delta < 0 ? -1 : 1;
        }

        protected override bool Update(float elapsedtime, float lastupdatetime)
        {
            // Linear interpolation truncated toward zero by the cast: start 100, end 200, duration
            // 1000 and elapsed time 250 give 100 + 100*250/1000 = 125.
            _textValue = (long)(StartValue + _delta * elapsedtime / DurationInMilliseconds);

            // True while the value has not passed the end in the counting direction. For example,
            // counting down from 50 to 10 gives sign -1, and value 20 gives -1*(20-10) = -10 ≤ 0.
            // Equality also lands here, so the end value is shown but the action is not finished
            // until a later tick passes it.
            if (_signCorrection * (_textValue - EndValue) <= 0)
            {
                foreach (GameComponent textSceneObject in _textSceneObjects)
                {
                    textSceneObject.GetFormattedTextLine().Text = _textValue.ToString("#,0", CultureInfo.InvariantCulture);
                }
            }
            else
            {
                // Past the end: the exact end value is written so truncation never leaves an
                // intermediate number on screen, and the action finishes.
                foreach (GameComponent textSceneObject in _textSceneObjects)
                {
                    textSceneObject.GetFormattedTextLine().Text = EndValue.ToString("#,0", CultureInfo.InvariantCulture);
                }
                _isDone = true;
                End();
            }
            // Completion is reported if either the base interval logic or the overshoot branch
            // says so.
            return base.Update(elapsedtime, lastupdatetime) || _isDone;
        }
    }
}
