/*
 * Shows every pay-line win of a free spin in one step. Build maps each win with a nonzero line id
 * to the model's ColoringLine. It then plays the win sound, adds all those lines to the renderer
 * together and blinks them with the config's duration and iteration count. Nothing here clears the
 * lines afterwards. When no win has a nonzero id, a zero-length empty action is returned instead.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Actions.Sounds;

namespace TelmeRia.Slot.Actions.Lines
{
    /// <summary>
    /// Shows the win lines of a free spin all at once: the win sound plays and the lines blink; they
    /// stay drawn until they are cleared (e.g. by the next spin's start). No win lines, no action.
    /// </summary>
    public class FreeSpinLineAction : BaseAction
    {
        protected readonly IReelEngine Engine;
        protected readonly IEnumerable<Line> WinLines;
        protected readonly ILineModel LineModel;
        protected readonly IReelsLinesObject LineRenderer;
        protected readonly ISpinConfig Config;
        protected readonly ISoundPlayerWrapper WinSound;

        public FreeSpinLineAction(IReelEngine reelEngine, IEnumerable<Line> lines, ILineModel lineModelRecovery, IReelsLinesObject freeSpinLinesRenderer,
                                  ISpinConfig freeSpinConfig, ISoundPlayerWrapper winSound)
        {
            Engine = reelEngine;
            WinLines = lines;
            LineModel = lineModelRecovery;
            LineRenderer = freeSpinLinesRenderer;
            Config = freeSpinConfig;
            WinSound = winSound;
        }

        protected override AbstractIntervalAction Build()
        {
            // Line ids are 1-based: id 3 reads LineModel.GetLine(2). Id 0 has no pay line in the
            // model and is dropped, and null WinLines is read as an empty sequence.
            List<ColoringLine> lines = (WinLines ?? Enumerable.Empty<Line>()).Where(line => line.LineIndex != 0)
                                                                          .Select(line => LineModel.GetLine(line.LineIndex - 1)).ToList();
            if (lines.Count == 0)
            {
                // Zero-length, so a sequence holding this action moves straight on. A spin with
                // only id-0 wins therefore plays no sound.
                return new EmptyIntervalAction(0);
            }
            // The sound is started before the lines are drawn and the blink runs on the lines
            // already added. Changing the order would blink an empty renderer.
            return new SeriesAction(new PlaySoundAction(WinSound),
                                    ActionPlans.Line.AddLinesToDraw(LineRenderer, lines),
                                    ActionPlans.Line.Blink(LineRenderer, Config.BlinkDuration, Config.BlinkIterations));
        }
    }
}
