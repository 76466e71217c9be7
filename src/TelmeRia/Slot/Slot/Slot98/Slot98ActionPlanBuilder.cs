/*
 * Builds the action plan as the base builder does, but adds a voice action taken from the injected
 * RandomVoiceComponent before the lines play. All other constructor arguments go to the base
 * unchanged.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Components;
using Monosyne.Actions.Interval;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot98
{
	internal class Slot98ActionPlanBuilder : BaseActionPlanBuilder
	{
		private readonly RandomVoiceComponent _randomVoiceComponent;

		public Slot98ActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, string animationName, IList<IReelAnimationActivator> anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<IconDescr> wildIcons, IWildEnumerator wildEnumerator, RandomVoiceComponent randomVoiceComponent)
			: base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, wildEnumerator)
		{
			_randomVoiceComponent = randomVoiceComponent;
		}

		protected override AbstractIntervalAction BuildAnimationBeforeLinesPlay()
		{
			// The component is asked on every plan build, not once at construction, so each plan
			// gets whatever action the component returns at that moment.
			return _randomVoiceComponent.GetRandomVoiceAction();
		}
	}
}
