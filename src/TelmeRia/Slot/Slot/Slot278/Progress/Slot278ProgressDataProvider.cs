/*
 * Builds progress snapshots from spin responses by comparing the current progressive value for
 * _progressId with the value in the previous response. The global value is split into a level
 * index and a remainder within the level, using a fixed level size.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Slot.Slot.Slot278.Progress.Data;
using Slots.Common.API.Model.Machine;
using Slots.Common.Helpers;
using System;

namespace TelmeRia.Slot.Slot.Slot278.Progress
{
    public class Slot278ProgressDataProvider : IProgressDataProvider<Slot278GlobalProgressData>
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly int _levelProgressSize;
        private readonly int _progressId;
        
        public Slot278ProgressDataProvider(
            IResponseProvider<SpinResponse> responseProvider,
            int levelProgressSize,
            int progressId)
        {
            _responseProvider = responseProvider;
            _levelProgressSize = levelProgressSize;
            _progressId = progressId;
        }
        
        public Slot278GlobalProgressData GetData()
        {
            var progressiveState = _responseProvider.Current.GetProgressiveState(_progressId);
            // With no previous response the comparison baseline is 0.
            var previousValue = _responseProvider.Previous?.TryGetProgressValue(_progressId) ?? 0;
            // Integer division, so _levelProgressSize must be nonzero. Example with size 5 and
            // progress 11: level 2.
            var currentLevel = progressiveState.currentProgress / _levelProgressSize; 
            var previousLevelProgress = GetLevelProgress(previousValue);
            var currentLevelProgress = GetLevelProgress(progressiveState.currentProgress);
            
            return new Slot278GlobalProgressData(
                progressiveState.currentProgress,
                progressiveState.progressiveSize,
                progressiveState.currentProgress < previousValue,
                currentLevel,
                new Slot278ProgressData(
                    currentLevelProgress.Item1,
                    currentLevelProgress.Item2,
                    currentLevelProgress.Item1 < previousLevelProgress.Item1));
        }

        private ValueTuple<int, int> GetLevelProgress(int globalProgress) {
            // Returns the remainder and the level size as one pair, which the caller unpacks as
            // Item1 and Item2.
            return (globalProgress % _levelProgressSize, _levelProgressSize);
        }
    }
}
