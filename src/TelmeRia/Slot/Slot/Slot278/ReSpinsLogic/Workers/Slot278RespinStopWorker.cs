/*
 * Reuses the slot 278 stop worker for respins, changing only the spin config it reads.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Slot.Slot.Slot278.Animations;
using Monosyne;
using IAnticipationConfig = TelmeRia.Shared.Slot.Anticipation.Config.IAnticipationConfig;

namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.Workers
{
    /// <summary>
    /// Stops the reels of a respin as the slot stop does, with the respin's reel stop delay.
    /// </summary>
    public class Slot278RespinStopWorker : Slot278SlotStopWorker
    {
        public Slot278RespinStopWorker(IFramePulse framePulse, IReelEngine reelEngine, IReelSoundModel soundModel, IGameConfig gameConfig,
            IAnticipationConfig anticipationConfig, IResponseProvider<SpinResponse> responseProvider, IAnticipationProvider anticipationProvider)
            : base(framePulse, reelEngine, soundModel, gameConfig, anticipationConfig, responseProvider, anticipationProvider)
        {
        }

        /// <summary>
        /// This is the only override. All constructor arguments, anticipation included, go
        /// unchanged to the base, so stopping differs from a regular stop only by this config.
        /// </summary>
        protected override ISpinConfig SpinConfig => GameConfig.ReSpinConfig;
    }
}
