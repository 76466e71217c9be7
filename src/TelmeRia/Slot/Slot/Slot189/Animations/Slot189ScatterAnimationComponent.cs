/*
 * Drives scatter animations on a machine with several reel engines. The scatter line animation is
 * built only for the engine at _regularEngineIndex. The stop action combines one anticipated,
 * landing-animated stop per engine through MultiEngineUtils. Initialize must run before
 * CreateSlotStopAction, because each per-engine stop uses the anticipation sound looked up there.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.BaseGame.Stats.Spins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot137.Animations;
using TelmeRia.Slot.Slot.Slot137.Animations.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils.Machines;

namespace TelmeRia.Slot.Slot.Slot189.Animations
{
   internal class Slot189ScatterAnimationComponent : MultiEngineScatterAnimationComponent
   {
      private readonly IList<ILandingAnimator> _landingAnimators;
      private readonly int _regularEngineIndex;
      
      /// <summary>
      /// Anticipation Reels Spin sound
      /// </summary>
      private SoundPlayerNode _anticipationSound;

      public Slot189ScatterAnimationComponent(IList<ILandingAnimator> landingAnimators, int regularEngineIndex)
      {
         _landingAnimators = landingAnimators;
         _regularEngineIndex = regularEngineIndex;
      }

      public override void Initialize()
      {
         base.Initialize();
         // Needs a node with id anticipationStart in the sounds scene. Otherwise
         // _anticipationSound cannot be set for the stop actions.
         _anticipationSound = MachineEnvironment.SoundsScene.FindById<AbstractNode>("anticipationStart").GetSound();
      }

      protected override AbstractIntervalAction BuildScatterLineAnimation(SpinResponse response)
      {
         // Every per-engine collection is indexed with the same _regularEngineIndex, so they must
         // all have an entry at that index. Scatter icons are passed as their IconIndex values.
         return new Slot137ScatterLineAction(_reelEngines[_regularEngineIndex],
            _responseHolder.SubViewReels[_regularEngineIndex],
            _responseHolder.SubWinLines[_regularEngineIndex],
            _slotParams.MultiLineModels[_regularEngineIndex], _linesRenderObjects[_regularEngineIndex],
            MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[_regularEngineIndex]), "repeated",
            GetRegularSoundModel().GetWinSound(), GetRegularSoundModel().GetStartSpinSound(),
            _slotParams.Params[_regularEngineIndex].ScatterIcons.Select(icon => icon.IconIndex));
      }

      protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
      {
         // The landing animators receive the response before any per-engine stop action is
         // created.
         BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
         // Builds the stop for engine i by indexing reel engines, view reels, configs and
         // anticipators with i. Each of these lists therefore needs an entry for every engine.
         AbstractIntervalAction CreateActionFor(int i)
         {
            return new SequentialAnticipatedSlotStopActionWithLandingAnimation(
               i, 
               _reelEngines[i], 
               _responseHolder.SubViewReels[i],
               MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]),
               _gameConfigs[i].AnticipationConfig,
               GetRegularSoundModel(), 
               this.MachineEnvironment.AnticipatorActivator[i], 
               _landingAnimators,
               true,
               _anticipationSound.ToSoundWrapper());
         }

         // The helper receives the engines, their configs and CreateActionFor, which it uses to
         // build each engine's stop.
         return MultiEngineUtils.CreateActicipationAllEnginesParallelAction(_reelEngines, _gameConfigs, CreateActionFor);
      }
   }
}
