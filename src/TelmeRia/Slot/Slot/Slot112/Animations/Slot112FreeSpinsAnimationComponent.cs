/*
 * Builds the animation actions Slot112 plays during free spins and respins by overriding the base
 * component's hooks for line wins, scatter wins and reel stops. Line and scatter animations run in
 * a series that disables the anim reel engine once they finish. Stop actions are built per reel
 * engine and combined by MultiEngineUtils. The private respin methods turn each respin state
 * transition into an action: a start-spin using the free-spin config, a stop using the regular or
 * free-spin config, or a closing line animation.
 */
using System;
using System.Linq;

using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;

using Monosyne.Actions;
using Monosyne.Actions.Interval;

using ReelsEngine;

using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot112.Animations
{
    /// <summary>
    /// Free-spin and respin animations for Slot112; each line or scatter action is followed by
    /// disabling the anim reel engine.
    /// </summary>
    class Slot112FreeSpinsAnimationComponent : MultiEngineFreeSpinAnimationComponent
    {
        /// <summary>
        /// Its DisableAnimEngine is appended as the last step of both the line and the scatter
        /// series.
        /// </summary>
        private readonly Slot112AnimReelEngineComponent _animReelEngineComponent;
        private readonly IEventAggregator _eventAggregator;

        public Slot112FreeSpinsAnimationComponent(Slot112AnimReelEngineComponent animReelEngineComponent, IEventAggregator eventAggregator)
        {
            _animReelEngineComponent = animReelEngineComponent;
            _eventAggregator = eventAggregator;
        }

        protected override AbstractIntervalAction BuildFreeSpinLineAction(SpinResponse response, ISpinConfig spinConfig)
        {
            // The anim engine is disabled only after the win lines finish, because the series runs
            // in order.
            return new SeriesAction
            {
                new FreeSpinLineAction(
                    MachineEnvironment.ReelEngine, 
                    response.WinLines, 
                    MachineEnvironment.LineModel, 
                    MachineEnvironment.LineRenderObject, 
                    spinConfig, 
                    MachineEnvironment.FreeSpinSoundModel.GetWinSound()),
                _animReelEngineComponent.DisableAnimEngine
            };
        }

        /// <summary>
        /// Scatter wins always use the regular spin config and sound model, even during free spins;
        /// the icon indices of every configured scatter icon are passed so the action can pick
        /// those symbols out.
        /// </summary>
        protected override AbstractIntervalAction CreateScatterAnimation(SpinResponse response)
        {
            return new SeriesAction
            {
                new ScatterLineAction(
                    MachineEnvironment.ReelEngine,
                    response.ViewReels,
                    response.WinLines,
                    MachineEnvironment.LineModel,
                    MachineEnvironment.LineRenderObject,
                    GetRegularSpinConfig(),
                    "repeated",
                    GetRegularSoundModel().GetWinSound(),
                    GetRegularSoundModel().GetStartSpinSound(),
                    MachineEnvironment.SlotParams.ScatterIcons.Select(icon => icon.IconIndex).ToList()),
                _animReelEngineComponent.DisableAnimEngine
            };
        }
        
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            // Builds one stop action for each reel engine; the index selects that engine's
            // sub-view reels, configs and anticipator.
            Func<int, AbstractIntervalAction> createActivationAnimation = i => new Slot112SlotStopAction(
                _reelEngines[i],
                _responseHolder.SubViewReels[i],
                spinConfig,
                _gameConfigs[i].AnticipationConfig,
                soundModel,
                MachineEnvironment.AnticipatorActivator[i]);

            // Index i must be valid in _reelEngines, SubViewReels, _gameConfigs and
            // AnticipatorActivator alike, since the factory reads all four with the same index.
            return MultiEngineUtils.CreateActicipationAllEnginesParallelAction(_reelEngines, _gameConfigs, createActivationAnimation);
        }

        private AbstractIntervalAction RespinsRecoveryAnimation(SpinResponse current)
        {
            // Recovery into respins plays nothing: a zero-length action lets the transition finish
            // at once.
            return new EmptyIntervalAction(0);
        }

        private AbstractIntervalAction RespinsToMakeRequestAnimation(SpinResponse current)
        {
            // Respins spin with the free-spin config even when they start from a regular spin.
            return CreateStartSpinAnimation(MachineEnvironment.GameConfig.FreeSpinConfig);
        }

        private AbstractIntervalAction MakeRequestToStopBeginRespinsAnimation(SpinResponse current)
        {
            // The stop that begins respins always uses the regular config and sound, unlike the
            // stop inside a running respin series.
            return CreateSlotStopAction(current, GetRegularSpinConfig(), GetRegularSoundModel());
        }

        private AbstractIntervalAction StopToBeginRespinsAnimation(SpinResponse current)
        {
            return CreateStartSpinAnimation(MachineEnvironment.GameConfig.FreeSpinConfig);
        }

        private AbstractIntervalAction MakeRequestToStopRespinsAnimation(SpinResponse current, SpinResponse previous)
        {
            // Free-spin config and sound apply only while the free spins were not interrupted;
            // otherwise the regular config and sound are used.
            var wasNotInterrupted = FreeSpinWasNotInterrupted(current, previous);
            // For example, if free spins were interrupted, the regular config and the regular
            // sound model are passed to the stop action.
            var config = wasNotInterrupted 
                ? MachineEnvironment.GameConfig.FreeSpinConfig
                : GetRegularSpinConfig();
            var soundModel = wasNotInterrupted
                ? MachineEnvironment.FreeSpinSoundModel
                : GetRegularSoundModel();
            
            return CreateSlotStopAction(current, config, soundModel);
        }

        private AbstractIntervalAction StopToRespinsAnimation(SpinResponse current)
        {
            // Each further respin starts the same way as the first, with the free-spin config.
            return CreateStartSpinAnimation(MachineEnvironment.GameConfig.FreeSpinConfig);
        }
        
        private AbstractIntervalAction StopToEndRespinsAnimation(SpinResponse current)
        {
            // Outside regular free spins and autospins, the end of respins plays no line
            // animation.
            if (!_slotState.IsRegularFreespins && !_slotState.IsAutospins)
                return new EmptyIntervalAction();
            
            // Reuses the free-spin line action, so the anim reel engine is also disabled after
            // this last line animation.
            return BuildFreeSpinLineAction(current, MachineEnvironment.GameConfig.FreeSpinConfig);
        }
    }
}
