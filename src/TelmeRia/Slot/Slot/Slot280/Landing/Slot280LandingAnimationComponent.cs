/*
 * Builds a Slot280LandingAnimator per engine through the parametric base component. GetParameters
 * puts the engine's icon model from the multi-icon model and the calculator factory in front of
 * the base parameters. Those two match the first two parameters of the animator's constructor, so
 * the injected factory decides which landing calculator each animator uses.
 */
using System;
using System.Collections.Generic;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using ReelsEngine;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot280.Landing.Calculator;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot280.Landing
{
    internal class Slot280LandingAnimationComponent : ParametricLandingAnimationComponent<Slot280LandingAnimator>
    {
        private readonly ISlot280LandingCalculatorFactory _landingCalculatorFactory;
        private readonly IMultiIconModel _multiIconModel;

        public Slot280LandingAnimationComponent(IList<int> enginesIndexes, bool playLandingAfterStopPressed, ISlot280LandingCalculatorFactory landingCalculatorFactory, IMultiIconModel multiIconModel, int minIconsToWin, int[] maxIconOnReel = null, params int[] iconsIds)
            : base(enginesIndexes, playLandingAfterStopPressed, minIconsToWin, maxIconOnReel, iconsIds)
        {
            _landingCalculatorFactory = landingCalculatorFactory;
            _multiIconModel = multiIconModel;
        }

        protected override object[] GetParameters(ReelEngine reelEngine, int engineIndex, int gameSubTypeId, Func<List<List<int>>> viewReelsGetter, GameComponent soundsScene, IIconModel iconModel, bool playLandingAfterStopPressed, int[] iconsIds)
        {
            object[] parameters = base.GetParameters(reelEngine, engineIndex, gameSubTypeId, viewReelsGetter, soundsScene, iconModel, playLandingAfterStopPressed, iconsIds);
            // The icon model is picked by engineIndex, so IconModels must hold an entry for every
            // engine index passed in.
            return new object[] { _multiIconModel.IconModels[engineIndex], _landingCalculatorFactory }
            .Concat(parameters).ToArray();
        }
    }
}
