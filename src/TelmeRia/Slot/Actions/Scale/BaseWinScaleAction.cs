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
    /// A win shown without lines: the win icons animate while an object of the scene (the holder of
    /// the animated icons) pulses its scale (see ScaleBlinkAction).
    /// </summary>
    public abstract class BaseWinScaleAction : BaseAction
    {
        protected readonly IReelEngine Engine;
        protected readonly List<Line> WinLines;
        protected readonly List<List<int>> ViewReels;
        protected readonly ISpinConfig Config;
        protected readonly ISoundPlayerWrapper WinSound;
        protected readonly GameComponent ObjectToScale;

        protected BaseWinScaleAction(IReelEngine engine, List<Line> winLines, List<List<int>> viewReels, ISpinConfig config,
                                     ISoundPlayerWrapper winSound, GameComponent objectToScale)
        {
            Engine = engine;
            WinLines = winLines ?? new List<Line>();
            ViewReels = viewReels;
            Config = config;
            WinSound = winSound;
            ObjectToScale = objectToScale;
        }

        /// <summary>
        /// The object's pulse, as long as the lines' blink would be (BlinkIterations fades out and in
        /// of BlinkDuration each).
        /// </summary>
        protected virtual AbstractIntervalAction CreateScaleBlinkAction()
        {
            return new ScaleBlinkAction(ObjectToScale, Config.ScaleEffectDelta, Config.ScaleEffectFreezeCoef,
                                        Config.BlinkDuration * 2 * Config.BlinkIterations, Config.BlinkIterations);
        }
    }
}
