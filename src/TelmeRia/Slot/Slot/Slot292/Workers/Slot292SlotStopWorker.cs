/*
 * Stops the reels at the end of a spin. It builds one muted stop action that, for each reel,
 * starts anticipation, waits the anticipation duration if that reel has anticipation, waits the
 * landing animator's delay, stops the reel on the response's symbols and stops all anticipations.
 * After the reel steps, the action waits for the whole slot to stop and fades the stop sound.
 * Before the action starts, the landing animators receive the current and previous responses.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Slot.Anticipation.Config;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Slot.Components.LandingAnimator;
using Monosyne;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot292.Workers;

public class Slot292SlotStopWorker : IWorker
{
    private readonly IFramePulse _framePulse;
    private readonly IReelEngine _reelEngine;
    private readonly IReelSoundModel _soundModel;
    private readonly IAnticipationConfig _anticipationConfig;
    private readonly IResponseProvider<SpinResponse> _responseProvider;
    private readonly IAnticipationProvider _anticipationProvider;
    private readonly IList<ILandingAnimator> _landingAnimators;

    public Slot292SlotStopWorker(
        IFramePulse framePulse,
        IReelEngine reelEngine,
        IReelSoundModel soundModel,
        IAnticipationConfig anticipationConfig,
        IResponseProvider<SpinResponse> responseProvider,
        IAnticipationProvider anticipationProvider,
        IList<ILandingAnimator> landingAnimators)
    {
        _framePulse = framePulse;
        _reelEngine = reelEngine;
        _soundModel = soundModel;
        _anticipationConfig = anticipationConfig;
        _responseProvider = responseProvider;
        _anticipationProvider = anticipationProvider;
        _landingAnimators = landingAnimators;
    }

    public Task DoWorkAsync(CancellationToken token)
    {
        var stopAction = new SlotStopActionBuilder(
                _reelEngine,
                _soundModel,
                BuildType.Mute)
            .AddReelStopSound()
            .AddReelStopAction((rb, index) =>
            {
                // This callback receives the reel's builder and index, so every step below is
                // specific to that reel.
                rb
                    .AddStartAnticipation(_anticipationProvider, token)
                    .AddDelayIf(
                        _anticipationConfig.Duration,
                        () => _anticipationProvider.HasAnticipation(index))
                    .AddDelay(_landingAnimators.First().GetDelayForReel(0, index))
                    .AddReelStop(_responseProvider.Current.ViewReels[index])
                    .AddWaitReelStop()
                    .AddStopAllAnticipations();
            }, BuildType.Mute)
            .AddWaitSlotStop()
            .AddFadeSlotStopSound()
            .Build();

        // This runs after the stop action is built and before it starts, so the animators have
        // both responses before the action runs.
        BaseLandingAnimator.ProcessResponse(
            _responseProvider.Current,
            _responseProvider.Previous,
            _landingAnimators);

        return _framePulse.StartActionSafeAsync(stopAction, token);
    }
}
