/*
 * Builds the bonus win presentation for this slot. Every reel engine gets its own bonus line
 * action, and these run in parallel. When all of them have finished, the multiplier feature
 * component's change-multiplier animation plays. The inputs for each engine come from inherited
 * collections, all indexed by engine.
 */
using System.Collections.Generic;
using Slots.Common.API.Model.Machine;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;
using Monosyne;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot142.Animations;
using TelmeRia.Slot.Slot.Slot211.Animations.Actions;

namespace TelmeRia.Slot.Slot.Slot211.Animations
{
    class Slot211BonusAnimationComponent : Slot142BonusAnimationComponent
    {
        private readonly IGameStateMachine<SpinResponse> _stateMachine;
        private readonly Slot211MultiplierFeatureComponent _multiplierFeatureComponent;

        public Slot211BonusAnimationComponent(IList<ILandingAnimator> landingAnimators, IGameStateMachine<SpinResponse> stateMachine, Slot211MultiplierFeatureComponent multiplierFeatureComponent)
            : base(landingAnimators)
        {
            _stateMachine = stateMachine;
            _multiplierFeatureComponent = multiplierFeatureComponent;
        }

        protected override AbstractIntervalAction CreateBonusAnimation(SpinResponse response)
        {
            // Engine index i selects the matching entries from the response holder, slot params,
            // line render objects and game configs, so all of these must line up with
            // _reelEngines. Bonus icons are passed only as their icon indices.
            var winLinesAction = MultiEngineUtils.CreateAllEnginesParallelAction(_reelEngines, i => new Slot211BonusLineAction(_reelEngines[i], _responseHolder.SubViewReels[i], 
                _responseHolder.SubWinLines[i], _slotParams.MultiLineModels[i], _linesRenderObjects[i], 
                MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]),
                "repeated",  GetRegularSoundModel().GetWinSound(), _slotParams.Params[i].BonusIcons.Select(icon => icon.IconIndex).ToList()));
            
            // The multiplier action is built now, not when the sequence reaches it, so it compares
            // progress and updates the stored progress at this moment. Because it is the second
            // part of the sequence, it starts only after every line action completes.
            return new SequenceInterval(winLinesAction, _multiplierFeatureComponent.GetChangeMultiplierAction());
        }
    }
}
