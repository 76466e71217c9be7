using System.Collections.Generic;
using System.Linq;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Sounds;

namespace TelmeRia.Slot.Actions.Scale
{
    /// <summary>
    /// The wins of an auto spin, shown once all together as a free spin's (see FreeSpinScaleAction).
    /// </summary>
    public class AutoSpinScaleAction : FreeSpinScaleAction
    {
        public AutoSpinScaleAction(IReelEngine engine, List<Line> winLines, List<List<int>> viewReels, ISpinConfig config,
                                   ISoundPlayerWrapper winSound, GameComponent objectToScale)
            : base(engine, winLines, viewReels, config, winSound, objectToScale)
        {
        }
    }
}
