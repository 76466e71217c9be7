/*
 * Stops the reels for a spin and then runs the wrapped worker. It builds a serial slot-stop
 * action: the reel stop sound, then for each reel a stop on its current view reel, a wait for that
 * reel to stop and clearing of all anticipations, and finally a wait for the whole slot to stop.
 * The action is run on the frame pulse and awaited before the inner worker starts.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Actions;
using Monosyne;
using Monosyne.Ext;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot276.Characters
{
    public class Slot276FreeSpinsStopWorker : IWorker
    {
        private readonly IWorker _worker;
        private readonly IReelEngine _reelEngine;
        private readonly IReelSoundModel _soundModel;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IFramePulse _framePulse;

        public Slot276FreeSpinsStopWorker(
            IWorker worker,
            IReelEngine reelEngine,
            IReelSoundModel soundModel,
            IResponseProvider<SpinResponse> responseProvider,
            IFramePulse framePulse)
        {
            _reelEngine = reelEngine;
            _worker = worker;
            _soundModel = soundModel;
            _responseProvider = responseProvider;
            _framePulse = framePulse;
        }

        public async Task DoWorkAsync(CancellationToken token)
        {
            var action = new SlotStopActionBuilder(_reelEngine, _soundModel, BuildType.Serial)
                .AddReelStopSound()
                .AddReelStopAction((rb, index) => rb.AddReelStop(_responseProvider.Current.ViewReels[index])
                    .AddWaitReelStop()
                    .AddStopAllAnticipations()
                    , BuildType.Serial)
                .AddWaitSlotStop().Build();
            await _framePulse.StartActionAsync(action, token);

            // The inner worker starts only after the stop action completes. If that awaited action
            // throws, the exception propagates and the inner worker does not run.
            await _worker.DoWorkAsync(token);
        }
    }
}
