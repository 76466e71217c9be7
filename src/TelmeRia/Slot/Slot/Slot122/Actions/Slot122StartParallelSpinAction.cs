/*
 * Starts a Slot122 spin as one sequence: stop anticipation, clear lines, start the looped spin
 * sound, then run Slot122SpinActionWithoutDelay. This order removes anticipators and lines before
 * the reels move.
 */
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Actions.Anticipators;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Sounds;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot122.Actions
{
	internal class Slot122StartParallelSpinAction : StartSpinAction
	{
		public Slot122StartParallelSpinAction(ReelEngine engine, IReelAnimationActivator anticipatorActivator, IAnticipationConfig config, IReelsLinesObject lineRenderer, ISoundPlayerWrapper sound, ISpinConfig spinConfig) : 
			base(engine, anticipatorActivator, config, lineRenderer, sound, spinConfig)
		{
		}

		protected override AbstractIntervalAction Build()
		{
			return new SequenceInterval(new StopAnticipationAction(_engine, _anticipatorActivator, _config),
				new ClearLinesAction(_lineRenderer),
				new PlaySoundLoopedAction(_sound),
				new Slot122SpinActionWithoutDelay(_engine, _spinConfig));
		}
	}
}
