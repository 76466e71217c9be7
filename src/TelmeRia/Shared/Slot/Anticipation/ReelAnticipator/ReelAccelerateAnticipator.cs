using TelmeRia.Core;
using TelmeRia.Shared.Slot.ReelEngineInfra;

namespace TelmeRia.Shared.Slot.Anticipation.ReelAnticipator
{
    /// <summary>
    /// Speeds the anticipated reel up to the given spin speed over the given duration; the reel's stop brings
    /// it back.
    /// </summary>
    public class ReelAccelerateAnticipator : IReelAnticipator
    {
        private readonly IReelEngine _reelEngine;

        private readonly int _reelIndex;

        private readonly int _spinSpeed;

        private readonly int _accelerationDuration;

        public ReelAccelerateAnticipator(IReelEngine reelEngine, int reelIndex, int spinSpeed, int accelerationDuration)
        {
            _reelEngine = reelEngine;
            _reelIndex = reelIndex;
            _spinSpeed = spinSpeed;
            _accelerationDuration = accelerationDuration;
        }

        public void StartAnticipation()
        {
            _reelEngine.ChangeReelVelocity(_reelIndex, _spinSpeed, _accelerationDuration);
        }

        public void EndAnticipation()
        {
        }
    }
}
