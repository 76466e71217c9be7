/*
 * Builds the opening sequence of a spin from four actions run in turn. The anticipation left from
 * the previous spin is stopped and the drawn lines are cleared. Then the spin sound starts
 * looping, and the reels start with the given spin config.
 */
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Actions.Anticipators;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Slot.Actions.Spin;

namespace TelmeRia.Slot.Actions.Lines
{
    /// <summary>
    /// Starts a spin: the previous anticipators and win lines are taken down, the spin sound starts
    /// looping, then the reels start (see SpinAction).
    /// </summary>
    public class StartSpinAction : BaseAction
    {
        protected readonly ReelEngine _engine;
        protected readonly IReelAnimationActivator _anticipatorActivator;
        protected readonly IAnticipationConfig _config;
        protected readonly IReelsLinesObject _lineRenderer;
        protected readonly ISoundPlayerWrapper _sound;
        protected readonly ISpinConfig _spinConfig;

        public StartSpinAction(ReelEngine engine, IReelAnimationActivator anticipatorActivator, IAnticipationConfig config, IReelsLinesObject lineRenderer,
                               ISoundPlayerWrapper sound, ISpinConfig spinConfig)
        {
            _engine = engine;
            _anticipatorActivator = anticipatorActivator;
            _config = config;
            _lineRenderer = lineRenderer;
            _sound = sound;
            _spinConfig = spinConfig;
        }

        protected override AbstractIntervalAction Build()
        {
            // Clearing comes before SpinAction, so the old anticipators and win lines are already
            // gone when the reels move. The looped sound starts just before the reels.
            return new SequenceInterval(new StopAnticipationAction(_engine, _anticipatorActivator, _config),
                                        new ClearLinesAction(_lineRenderer),
                                        new PlaySoundLoopedAction(_sound),
                                        new SpinAction(_engine, _spinConfig));
        }
    }
}
