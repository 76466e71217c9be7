/*
 * Starts a spin without anticipation. It runs a sequence that clears drawn win lines, starts the
 * spin sound looping, and then sets the reels spinning with the given config.
 */
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Slot.Actions.Spin;

namespace TelmeRia.Slot.Slot.Slot129.NonAnticipator
{
    internal class NonAnticipatorStartSpinAction : BaseAction
    {
        protected readonly ReelEngine _engine;
        protected readonly IReelsLinesObject _lineRenderer;
        protected readonly ISoundPlayerWrapper _sound;
        protected readonly ISpinConfig _spinConfig;

        public NonAnticipatorStartSpinAction(
            ReelEngine engine, IReelsLinesObject lineRenderer, ISoundPlayerWrapper sound, ISpinConfig spinConfig)
        {
            _engine = engine;
            _lineRenderer = lineRenderer;
            _sound = sound;
            _spinConfig = spinConfig;
        }

        /// <summary>
        /// Lines are cleared before the sound and spin start, so earlier win lines are gone once
        /// the reels move.
        /// </summary>
        protected override AbstractIntervalAction Build()
        {
            return new SequenceInterval(new ClearLinesAction(_lineRenderer), new PlaySoundLoopedAction(_sound), new SpinAction(_engine, _spinConfig));
        }
    }
}
