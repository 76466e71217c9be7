/*
 * Wraps the shared line plans into one series action over a single renderer, with the spin config
 * supplying the blink timing.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelsSceneObjects;

namespace TelmeRia.Slot.Actions.Lines
{
    /// <summary>
    /// All the given lines of one engine blink together: they are drawn, blink BlinkIterations fades of
    /// BlinkDuration, then are taken down.
    /// </summary>
    public class AllLinesBlinkAction : BaseAction
    {
        protected readonly IReelEngine Engine;
        protected readonly List<ColoringLine> Lines;
        protected readonly IReelsLinesObject LineRenderer;
        protected readonly ISpinConfig Config;

        public AllLinesBlinkAction(IReelEngine engine, IEnumerable<ColoringLine> lines, IReelsLinesObject lineRenderer, ISpinConfig config)
        {
            Engine = engine;
            // ToList runs the sequence once here, so later changes to the source don't alter what
            // blinks.
            Lines = lines.ToList();
            LineRenderer = lineRenderer;
            Config = config;
        }

        protected override AbstractIntervalAction Build()
        {
            // The series runs in order, and the final ClearLines takes down what the first step
            // drew. BlinkDuration and BlinkIterations are read when Build runs.
            return new SeriesAction(ActionPlans.Line.AddLinesToDraw(LineRenderer, Lines),
                                    ActionPlans.Line.Blink(LineRenderer, Config.BlinkDuration, Config.BlinkIterations),
                                    ActionPlans.Line.ClearLines(LineRenderer));
        }
    }
}
