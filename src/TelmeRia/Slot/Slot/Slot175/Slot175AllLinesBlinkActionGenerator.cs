using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot175
{
    /// <summary>
    /// Makes the action in which all the given win lines are drawn together, blink once (a fade out
    /// and back in of blinkDuration each) and are taken down; with no payline there is nothing to blink.
    /// </summary>
    internal class Slot175AllLinesBlinkActionGenerator
    {
        private const int BlinkIterations = 1;

        private readonly IReelsLinesObject _lineRenderObject;
        private readonly ILineModel _lineModel;
        private readonly float _blinkDuration;

        public Slot175AllLinesBlinkActionGenerator(IReelsLinesObject lineRenderObject, ILineModel lineModel, float blinkDuration)
        {
            _lineRenderObject = lineRenderObject;
            _lineModel = lineModel;
            _blinkDuration = blinkDuration;
        }

        public AbstractIntervalAction Create(IEnumerable<Line> winLines)
        {
            // Line id 0 marks a scatter win, which has no payline to draw.
            var lines = (winLines ?? Enumerable.Empty<Line>())
                .Where(line => line.LineIndex != 0)
                .Select(line => _lineModel.GetLine(line.LineIndex - 1))
                .ToList();
            if (lines.Count == 0)
            {
                return new EmptyIntervalAction(0);
            }

            return new SequenceInterval(
                ActionPlans.Line.AddLinesToDraw(_lineRenderObject, lines),
                ActionPlans.Line.Blink(_lineRenderObject, _blinkDuration, BlinkIterations),
                ActionPlans.Line.ClearLines(_lineRenderObject));
        }
    }
}
