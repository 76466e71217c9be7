using System.Collections.Generic;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;

namespace TelmeRia.Slot.Actions.Lines
{
    /// <summary>
    /// Shows the win lines of an auto spin as a free spin does: all at once, with the win sound, at the
    /// pace of the config given (the free-spin one), so that the next auto spin is not held up line by line.
    /// </summary>
    public class AutoSpinLineAction : FreeSpinLineAction
    {
        public AutoSpinLineAction(IReelEngine reelEngine, IEnumerable<Line> lines, ILineModel lineModel, IReelsLinesObject linesRenderer,
                                  ISpinConfig config, ISoundPlayerWrapper winSound)
            : base(reelEngine, lines, lineModel, linesRenderer, config, winSound)
        {
        }
    }
}
