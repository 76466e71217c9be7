/*
 * Builds the timed action plans for this slot's reels, adding its own steps for wild animations,
 * for stopping a spin under anticipation, and for the step before win lines play. For each wild,
 * InsertWildAnimations adds start steps in this order: start the activator, hide the stopped icon
 * under it, wait out the wild animation and report the expansion, then start the additional wild
 * animation. It also adds stop steps that stop the activator and show the icon again. The
 * anticipation stop reuses the CabaretRouge builder's stop and then fades out the start-spin
 * sound.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot94;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine;
using System.Collections.Generic;
using TelmeRia.Core.AnimationActivators;
using static TelmeRia.Core.BaseGame.ActionPlans;

namespace TelmeRia.Slot.Slot.Slot111
{
	internal class Slot111ActionPlanBuilder : BaseActionPlanBuilder
	{
		/// <summary>
		/// Same object as the base wildActivator, cast to the Slot111 type; it is null when the
		/// activator passed in is of another type.
		/// </summary>
		private readonly Slot111WildActivator _wildActivator;

		private readonly RandomVoiceComponent _randomVoiceComponent;

		public Slot111ActionPlanBuilder(TelmeRia.Core.ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, string animationName, IList<IReelAnimationActivator> anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<IconDescr> wildIcons, IWildEnumerator wildEnumerator, RandomVoiceComponent randomVoiceComponent)
			: base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, wildEnumerator)
		{
			_wildActivator = wildActivator as Slot111WildActivator;
			_randomVoiceComponent = randomVoiceComponent;
		}

		protected override void InsertWildAnimations(List<List<int>> viewReels, List<AbstractIntervalAction> startWilds, List<AbstractIntervalAction> stopWilds, AnimationLinesDataItem item, int closureReel, int wildPosition, int wildIndex, int lineIndex)
		{
			// Waits as long as the activator says this wild's animation lasts, then calls
			// OnExpanded, so the expansion callback comes after the animation has played.
			SequenceInterval expandedWildAction = new SequenceInterval(
				Delay(wildActivator.AnimationDuration(closureReel, wildPosition, wildIndex, lineIndex)),
				new FuncIntervalAction(
					delegate { _wildActivator.OnExpanded(closureReel, wildPosition, wildIndex, lineIndex); }));
			startWilds.Add(new FuncIntervalAction(
				delegate { wildActivator.Start(closureReel, wildPosition, wildIndex, lineIndex); }));
			// Hides the icon standing under the wild so only the animation shows there; the second
			// stop step below makes it visible again.
			startWilds.Add(new FuncIntervalAction(
				delegate { SetWildIconVisibility(closureReel, lineIndex, false); }));
			startWilds.Add(expandedWildAction);
			startWilds.Add(new FuncIntervalAction(delegate { StartAdditionalWildAnimation(viewReels); }));
			stopWilds.Add(new FuncIntervalAction(
				delegate { wildActivator.Stop(closureReel, wildPosition, wildIndex, lineIndex); }));
			stopWilds.Add(new FuncIntervalAction(
				delegate { SetWildIconVisibility(closureReel, lineIndex, true); }));
		}

		/// <summary>
		/// Looks up the entity the engine holds as stopped at this reel and index, and sets its
		/// visibility.
		/// </summary>
		private void SetWildIconVisibility(int reelNum, int index, bool isVisible)
		{
			Engine.SetVisible(Engine.GetStopedEntity(reelNum, index), isVisible);
		}

		public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds)
		{
			// Stops the reels with the shared anticipation logic first, then fades out the sound
			// returned by GetStartSpinSound.
			return new SequenceInterval(new List<AbstractIntervalAction>
			{
				CabaretRougeActionPlanBuilder.AnticipationSpinStop(Engine, viewReels, config, spinConfig, anticipatorActivator, sounds),
				ActionPlans.Sounds.FadeStop(sounds.GetStartSpinSound())
			});
		}

		protected override AbstractIntervalAction BuildAnimationBeforeLinesPlay()
		{
			// The action comes from the RandomVoiceComponent passed in at construction.
			return _randomVoiceComponent.GetRandomVoiceAction();
		}
	}
}
