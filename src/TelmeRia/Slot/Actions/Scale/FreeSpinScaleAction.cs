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
    /// The wins of a free spin: all win icons together with the win sound (see AllScaleBlinkAction);
    /// with no win the action only waits the config's NoWinDelay.
    /// </summary>
    public class FreeSpinScaleAction : BaseWinScaleAction
    {
        public FreeSpinScaleAction(IReelEngine engine, List<Line> winLines, List<List<int>> viewReels, ISpinConfig config,
                                   ISoundPlayerWrapper winSound, GameComponent objectToScale)
            : base(engine, winLines, viewReels, config, winSound, objectToScale)
        {
        }

        protected override AbstractIntervalAction Build()
        {
            if (WinLines.Count == 0)
            {
                return new DelayAction(Config.NoWinDelay);
            }
            return new SeriesAction(new PlaySoundAction(WinSound),
                                    new AllScaleBlinkAction(Engine, WinLines, ViewReels, Config, WinSound, ObjectToScale),
                                    new StopSoundAction(WinSound));
        }
    }
}
