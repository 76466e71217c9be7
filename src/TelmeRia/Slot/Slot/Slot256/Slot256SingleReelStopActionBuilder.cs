/*
 * Builds the stop sequence for a single reel. An anticipated reel first gets an extra delay. Every
 * reel then gets a landing animation and an anticipation step whose length depends on the reel.
 * The sequence ends with the reel stopping on the current response's symbols and all anticipations
 * stopping. The last reel gets LastReelSpecialAnticipationDuration when its anticipated icons
 * include a configured anticipation icon; every other case uses AnticipationConfig.Duration.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Components.LandingAnimator;
using Slots.Common.StagesBase;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot256
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public class Slot256SingleReelStopActionBuilder
    {
        private readonly Slot256Config _config;
        private readonly IAnticipationProvider _anticipationProvider;
        private readonly IList<ILandingAnimator> _landingAnimators;
        private readonly IStageHolder _stageHolder;
        private readonly IReelEngine _reelEngine;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot256SingleReelStopActionBuilder(Slot256Config config, IAnticipationProvider anticipationProvider,
            IList<ILandingAnimator> landingAnimators, IStageHolder stageHolder,
            IReelEngine reelEngine, IResponseProvider<SpinResponse> responseProvider)
        {
            _config = config;
            _anticipationProvider = anticipationProvider;
            _landingAnimators = landingAnimators;
            _stageHolder = stageHolder;
            _reelEngine = reelEngine;
            _responseProvider = responseProvider;
        }

        public void BuildReelStopAction(SingleReelStopActionBuilder builder, int reelIndex, ISpinConfig spinConfig)
        {
            if (_anticipationProvider.HasAnticipation(reelIndex))
            {
                // Anticipated reels wait an extra SpinStopDelay before their landing and
                // anticipation steps.
                builder.AddDelay(spinConfig.SpinStopDelay);
            }

            // With the default config on 5 reels, reel 4 anticipating a special icon waits 6000
            // and all other cases wait 1000.
            var anticipationTime = IsLastReelAnticipatedWithSpecialIcons(reelIndex)
                ? _config.LastReelSpecialAnticipationDuration
                : _config.AnticipationConfig.Duration;
            
            builder
                .AddLandingAnimation(_landingAnimators, 0)
                .AddCommonAnticipation(_anticipationProvider, anticipationTime,
                    _stageHolder.CurrentStage.StageCancellationToken);

            // The reel stops on this reel's column from the current response, and all
            // anticipations end only after that stop.
            builder
                .AddReelStop(_responseProvider.Current.ViewReels[reelIndex])
                .AddStopAllAnticipations();
        }

        private bool IsLastReelAnticipatedWithSpecialIcons(int reelIndex)
        {
            // Both checks must pass. Because && short-circuits, GetAnticipationResult is only
            // called for the last reel.
            return _reelEngine.ReelConfig.ReelCount - 1 == reelIndex &&
                   _anticipationProvider.GetAnticipationResult(reelIndex).AnticipatedIcons
                       .HasIntersection(_config.AnticipationIconIds);
        }
    }
}
