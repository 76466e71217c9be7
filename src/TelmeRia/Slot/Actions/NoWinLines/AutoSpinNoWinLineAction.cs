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
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Sounds;

namespace TelmeRia.Slot.Actions.NoWinLines
{
    /// <summary>
    /// The wins of an auto spin on a slot that draws no pay lines: shown once, all together, as a
    /// free spin's (see FreeSpinNoWinLineAction).
    /// </summary>
    public class AutoSpinNoWinLineAction : FreeSpinNoWinLineAction
    {
        public AutoSpinNoWinLineAction(IReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer,
                                       ISpinConfig config, ISoundPlayerWrapper winSound)
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, winSound)
        {
        }
    }
}
