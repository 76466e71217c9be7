/*
 * Builds the reel-stop action sequence for this slot's spin. For each reel it chains these steps:
 * start anticipation, an optional anticipation delay, the stop on the current spin response's
 * symbols, and then either a fixed gap or a wait for the reel to settle, depending on whether the
 * next reel anticipates. After all reels stop it adds a sound action chosen by autospin state. The
 * respin-start condition is created once in the constructor and reads the current response each
 * time it is checked.
 */
using TelmeRia.Core;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Slot.Anticipation.Config;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Slot.Slot288.Config.Reel;
using TelmeRia.Slot.Common.Infra;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot288
{
    public class Slot288SlotStopActionProvider : ISlotActionProvider
    {
        private readonly IReelEngine _reelEngine;
        private readonly IReelSoundModel _soundModel;
        private readonly IAnticipationConfig _anticipationConfig;
        private readonly IStageHolder _stageHolder;
        private readonly int _fsAnticipationDuration;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IAnticipationProvider _anticipationProvider;
        private readonly ISlot288ReelConfig _reelConfig;
        private readonly ISlotStateProvider _stateProvider;
        /// <summary>
        /// Wrapped with the response provider so IsSatisfied looks at whichever spin response is
        /// current at check time, not the one present at construction.
        /// </summary>
        private ICondition _isRsStart;

        public Slot288SlotStopActionProvider(IReelEngine reelEngine, IReelSoundModel soundModel,
            IAnticipationConfig anticipationConfig,
            IResponseProvider<SpinResponse> responseProvider,
            IAnticipationProvider anticipationProvider,
            ISlot288ReelConfig reelConfig, ISlotStateProvider stateProvider,
            IStageHolder stageHolder,
            int fsAnticipationDuration)
        {
            _reelEngine = reelEngine;
            _soundModel = soundModel;
            _anticipationConfig = anticipationConfig;
            _stageHolder = stageHolder;
            _fsAnticipationDuration = fsAnticipationDuration;
            _responseProvider = responseProvider;
            _anticipationProvider = anticipationProvider;
            _reelConfig = reelConfig;
            _stateProvider = stateProvider;

            _isRsStart = new IsReSpinsStart<SpinResponse>()
                .WrapWithProvider(_responseProvider);
        }

        public AbstractIntervalAction GetAction()
        {
            return new SlotStopActionBuilder(_reelEngine, _soundModel, BuildType.Shared)
                .AddReelStopSound()
                .AddReelStopAction((rb, index) =>
                {
                    rb.AddStartAnticipation(_anticipationProvider, _stageHolder.CurrentStage.StageCancellationToken)
                        .AddDelayIf(_isRsStart.IsSatisfied() ? _anticipationConfig.Duration : _fsAnticipationDuration,
                            () => _anticipationProvider.HasAnticipation(index))
                        .AddReelStop(_responseProvider.Current.ViewReels[index])
                        .AddDelayIf(_reelConfig.ReelStopDelay, () => index + 1 < _reelEngine.ReelConfig.ReelCount &&
                                                                     !_anticipationProvider.HasAnticipation(index + 1))
                        .AddWaitReelStopIf(() => index + 1 < _reelEngine.ReelConfig.ReelCount &&
                                                 _anticipationProvider.HasAnticipation(index + 1))
                        .AddStopAllAnticipations();
                }, BuildType.Shared)
                .AddWaitSlotStop()
                .AddCustom(GetSoundAction())
                .Build();
        }

        private TelmeRia.Slot.Actions.Sounds.BaseSoundAction GetSoundAction()
        {
            // In autospins the start-spin sound is played again; otherwise it is faded out once
            // the slot has stopped.
            if (_stateProvider.IsAutospins)
            {
                return new TelmeRia.Slot.Actions.Sounds.PlaySoundAction(_soundModel.GetStartSpinSound());
            }

            return new TelmeRia.Slot.Actions.Sounds.FadeStopSoundAction(_soundModel.GetStartSpinSound());
        }
    }
}
