using Monosyne.Actions.Interval;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelsSceneObjects;

namespace TelmeRia.Slot.Actions.Lines
{
    /// <summary>
    /// Takes the drawn win lines off the renderer (at full alpha, for reuse).
    /// </summary>
    public class ClearLinesAction : BaseAction
    {
        private readonly IReelsLinesObject _lineRenderer;

        public ClearLinesAction(IReelsLinesObject lineRenderer)
        {
            _lineRenderer = lineRenderer;
        }

        protected override AbstractIntervalAction Build()
        {
            return ActionPlans.Line.ClearLines(_lineRenderer);
        }
    }
}
