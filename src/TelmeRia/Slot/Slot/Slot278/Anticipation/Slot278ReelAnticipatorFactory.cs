/*
 * Builds an anticipator for one anticipated reel that speeds that reel up and plays the
 * acceleration sound, both wrapped in one composite; the work is synchronous and is returned as a
 * completed task.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Slot.Anticipation.Config;
using TelmeRia.Shared.Slot.Anticipation.ReelAnticipator;

namespace TelmeRia.Slot.Slot.Slot278.Anticipation
{
    /// <summary>
    /// Anticipates a reel (of scatters or of respin icons alike) by speeding it up as the
    /// machine's anticipation config says and playing the regular reel acceleration sound.
    /// </summary>
    public class Slot278ReelAnticipatorFactory : IReelAnticipatorFactory
    {
        private readonly IReelEngine _reelEngine;
        private readonly IReelSoundModel _soundModel;
        private readonly IAnticipationConfig _config;

        public Slot278ReelAnticipatorFactory(IReelEngine reelEngine, IReelSoundModel soundModel, IAnticipationConfig config)
        {
            _reelEngine = reelEngine;
            _soundModel = soundModel;
            _config = config;
        }

        public Task<IReelAnticipator> CreateAsync(IReelAnticipationResult result, CancellationToken token)
        {
            // If the token is already cancelled, this throws OperationCanceledException before any
            // anticipator is built.
            token.ThrowIfCancellationRequested();

            // Only the result's reel index is read; speed and acceleration duration come from the
            // shared config, so every anticipated reel accelerates alike.
            var anticipators = new List<IReelAnticipator>
            {
                new ReelAccelerateAnticipator(_reelEngine, result.ReelIndex, _config.SpinSpeed, _config.AccelerationDuration),
                new AccelerateSoundReelAnticipator(_soundModel.GetReelAccelerationSound())
            };

            // Task.FromResult wraps the composite in an already completed task.
            return Task.FromResult<IReelAnticipator>(new CompositeReelAnticipator(anticipators));
        }
    }
}
