/*
 * Builds the Slot231 free spin stop sequence. It plays an optional power meter punch when the
 * previous response had respins, then the feature animation, then a sequential anticipated stop of
 * engine 0 with landing animations. The feature is chosen from the current FreeSpinsMode. When
 * that mode is 0 but the previous response had respins, it is chosen from whichever feature the
 * current response carries.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot231.DataProvider;
using TelmeRia.Slot.Slot.Slot231.Features;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot231.ReelAnimationComponents
{
    internal class Slot231MultiEngineFreeSpinAnimationComponent : MultiEngineRespinFreeSpinAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;
        private readonly ISlot231ResponseProvider _responseProvider;
        private readonly ISlot231RandomFeatureFactory _factory;
        private readonly Slot231SpecialReelAnimatorComponent _animator;

        public Slot231MultiEngineFreeSpinAnimationComponent(ISlot231ResponseProvider responseProvider, ISlot231RandomFeatureFactory factory, Slot231SpecialReelAnimatorComponent animator, IList<ILandingAnimator> landingAnimators)
        {
            _responseProvider = responseProvider;
            _factory = factory;
            _animator = animator;
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction StopToBeginRespinsAnimation(SpinResponse current)
        {
            // Respins start with the start-spin animation built from the free spin config.
            return new SequenceInterval(
                CreateStartSpinAnimation(MachineEnvironment.GameConfig.FreeSpinConfig)
            );
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            // Landing animators process the Stop state's response before the stop action that uses
            // them is built.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            // Previous can be null; the lifted comparison null > 0 is false, so there is no punch
            // without an earlier response.
            var show = _responseProvider.Previous?.RespinsCount > 0 ? _animator.PunchAnim(GetFreeSpinsId()) : new EmptyIntervalAction(0);
            // Only engine 0 and its sub view reels are stopped here.
            var stopAction = new SequentialAnticipatedSlotStopActionWithLandingAnimation(
                engineIndex: 0,
                engine: _reelEngines[0],
                viewReels: _responseHolder.SubViewReels[0],
                spinConfig: _gameConfigs[0].FreeSpinConfig,
                anticipationConfig: _gameConfigs[0].AnticipationConfig,
                sounds: GetRegularSoundModel(),
                anticipatorActivator: MachineEnvironment.AnticipatorActivator[0],
                landingAnimators: _landingAnimators);
            // The steps run in series, so the reels stop only after the punch and the feature
            // animation finish.
            return new SeriesAction(show, GetFeatureAction(), stopAction);
        }

        private AbstractIntervalAction GetFeatureAction()
        {
            // A positive mode takes priority. For example, mode 7 builds the three-feature
            // composite even when the previous response had respins.
            if (_responseProvider.Current.FreeSpinsMode > 0)
            {
                return _factory.Create(_responseProvider.Current.FreeSpinsMode).ShowFeature();
            }
            else if (_responseProvider.Previous?.RespinsCount > 0)
            {
                return GetProcessor().ShowFeature();
            }

            return new EmptyIntervalAction(0);
        }

        private ISlot231RandomFeatureProcessor GetProcessor()
        {
            return  _factory.Create(GetFreeSpinsId());
        }

        /// <summary>
        /// Wild reels map to 2 and the multiplier to 1, and anything else maps to 3 (random wilds).
        /// When both wild reels and a multiplier are present, only 2 is returned, and a response
        /// with no feature still yields 3.
        /// </summary>
        private int GetFreeSpinsId()
        {
            var currentResponse = _responseProvider.Current;
            if (currentResponse.IsRandomWildReels)
            {
                return 2;
            }
            else if (currentResponse.IsMultiplier)
            {
                return 1;
            }
            else
            {
                return 3;
            }
        }
    }
}
