/*
 * Reuses the single-line blink and replaces only its blink step. The sound starts, the base blink
 * runs, and the sound is stopped when the blink ends. All other steps keep the base order: the
 * lines are drawn and the icons start before the sound, and the icons stop and the lines clear
 * after it.
 */
using System.Collections.Generic;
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
    /// A single line blink for a line that holds wilds: the sound plays while the line blinks and
    /// is stopped with it.
    /// </summary>
    public class SingleLineSoundBlinkAction : SingleLineBlinkAction
    {
        protected readonly IEnumerable<int> WildIcons;
        protected readonly ISoundPlayerWrapper Sound;

        public SingleLineSoundBlinkAction(IReelEngine engine, IEnumerable<Line> winLines, AnimationLinesDataItem animationData, IEnumerable<int> wildIcons,
                                          ISoundPlayerWrapper sound, ILineModel lineModel, IReelsLinesObject lineRenderer, ISpinConfig config, string animation,
                                          string singleAnimName = null)
            : base(engine, winLines, lineModel, lineRenderer, config, animation, animationData, singleAnimName)
        {
            WildIcons = wildIcons;
            Sound = sound;
        }

        protected override AbstractIntervalAction GetBlinkAction()
        {
            // SequenceInterval runs the three parts in turn. The sound therefore stops before the
            // icons stop and the lines are cleared.
            return new SequenceInterval(new PlaySoundAction(Sound), base.GetBlinkAction(), new StopSoundAction(Sound));
        }
    }
}
