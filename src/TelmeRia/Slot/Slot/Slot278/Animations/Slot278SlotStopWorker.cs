using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Actions;
using Monosyne;
using Monosyne.Ext;
using IAnticipationConfig = TelmeRia.Shared.Slot.Anticipation.Config.IAnticipationConfig;

namespace TelmeRia.Slot.Slot.Slot278.Animations
{
    /// <summary>
    /// Stops the reels after a spin request (regular, scatter and free spin): each reel in turn
    /// starts its anticipation, waits its duration when it has one and the stop delay of its index,
    /// lands on the response symbols, and all anticipations stop.
    /// </summary>
    public class Slot278SlotStopWorker : IWorker
    {
        private readonly IFramePulse _framePulse;
        private readonly IReelEngine _reelEngine;
        private readonly IReelSoundModel _soundModel;
        protected readonly IGameConfig GameConfig;
        private readonly IAnticipationConfig _anticipationConfig;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IAnticipationProvider _anticipationProvider;

        public Slot278SlotStopWorker(IFramePulse framePulse, IReelEngine reelEngine, IReelSoundModel soundModel, IGameConfig gameConfig,
            IAnticipationConfig anticipationConfig, IResponseProvider<SpinResponse> responseProvider, IAnticipationProvider anticipationProvider)
        {
            _framePulse = framePulse;
            _reelEngine = reelEngine;
            _soundModel = soundModel;
            GameConfig = gameConfig;
            _anticipationConfig = anticipationConfig;
            _responseProvider = responseProvider;
            _anticipationProvider = anticipationProvider;
        }

        /// <summary>
        /// The spin whose reel stop delay the reels keep.
        /// </summary>
        protected virtual ISpinConfig SpinConfig => GameConfig.RegularSpinConfig;

        public Task DoWorkAsync(CancellationToken token)
        {
            var stopAction = new SlotStopActionBuilder(_reelEngine, _soundModel, BuildType.Sequential)
                .AddReelStopSound()
                .AddReelStopAction((rb, index) =>
                {
                    rb
                        .AddStartAnticipation(_anticipationProvider, token)
                        .AddDelayIf(_anticipationConfig.Duration, () => _anticipationProvider.HasAnticipation(index))
                        .AddDelay(SpinConfig.SpinStopDelay * index)
                        .AddReelStop(_responseProvider.Current.ViewReels[index])
                        .AddStopAllAnticipations();
                }, BuildType.Sequential)
                .AddWaitSlotStop()
                .AddFadeSlotStopSound()
                .Build();

            return _framePulse.StartActionSafeAsync(stopAction, token);
        }
    }
}
