/*
 * Turns the server's progressive value into a position on a ladder of steps. The step list is
 * filled by InitProgress from the coordinates of "CHANGE_MODE" checkpoints in the start-game
 * response, in the order they are found. A progress id counts the steps already reached, and the
 * count of steps means the ladder is complete. Progress is read from progressive state 1. The
 * provider remembers the last id it computed, so GetCurrentProgressId can report how many steps a
 * spin advanced.
 */
namespace TelmeRia.Slot.Slot.Slot270.SwapIconsFeature
{
    using System;
    using Configs;
    using Core.ReelNetAPI;
    using Shared.Slot.EnvironmentComponents.Decorators;
    using Slots.Common.API.Model.Machine;
    using Slots.Common.Utils;
    using System.Collections.Generic;
    using System.Linq;

    internal class Slot270SwapIconsFeatureDataProvider
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IStartGameResponseProvider _startGameResponseProvider;
        private readonly Slot270FreeSpinsModeIdConfig _modeIdConfig;
        
        private readonly List<int> _progressiveSteps = new List<int>();
        private int _previousProgressId;

        /// <summary>
        /// True once progress is at or past the final step. It needs at least one step in the list,
        /// because Last throws on an empty list.
        /// </summary>
        public bool IsProgressCompleted => _progressiveSteps.Last() <= GetProgressiveState().currentProgress;
        public List<int> GetProgressiveSteps => _progressiveSteps;
        /// <summary>
        /// True when the current free-spin mode id is one of the book super free-spin mode ids.
        /// </summary>
        private bool IsCorrectModeIdRequired => _modeIdConfig.BookSuperFreeSpinsModeIdsList.Contains(_responseProvider.Current.freeSpinModeId);

        public Slot270SwapIconsFeatureDataProvider(IResponseProvider<SpinResponse> responseProvider,
                                                    IStartGameResponseProvider startGameResponseProvider,
                                                    Slot270FreeSpinsModeIdConfig modeIdConfig)
        {
            _responseProvider = responseProvider;
            _startGameResponseProvider = startGameResponseProvider;
            _modeIdConfig = modeIdConfig;
        }

        /// <summary>
        /// Counts the steps that are at or below the given value. With steps [10, 25, 40]: 5 gives
        /// 0, 25 gives 2, and 30 gives 2. It updates the previous id but reports no steps passed.
        /// </summary>
        public int GetCurrentProgressIdFromProgress(int currentProgress)
        {
            if (IsProgressCompleted)
            {
                return _progressiveSteps.Count;
            }

            var currentProgressId = 0;
            var progress = currentProgress;
            for (var i = 0; i < _progressiveSteps.Count; i++)
            {
                var step = _progressiveSteps[i];
                if (progress == step)
                {
                    currentProgressId = i + 1;
                    break;
                }

                if (progress < step)
                {
                    currentProgressId = i;
                    break;
                }
            }

            _previousProgressId = currentProgressId;
            return currentProgressId;
        }
        
        /// <summary>
        /// Same counting as above, but it reads the current response and reports the change since
        /// the previous id. When the ladder is complete it returns the count with zero steps passed
        /// and leaves the previous id as it was.
        /// </summary>
        public int GetCurrentProgressId(out int stepsPassed)
        {
            stepsPassed = 0;
            if (IsProgressCompleted)
            {
                return _progressiveSteps.Count;
            }

            var currentProgressId = 0;
            // Reads Current directly, unlike GetCurrentProgress, which falls back to the
            // start-game response.
            var progress = _responseProvider.Current.GetProgressiveState(1).currentProgress;
            
            for (var i = 0; i < _progressiveSteps.Count; i++)
            {
                var step = _progressiveSteps[i];
                if (progress == step)
                {
                    currentProgressId = i + 1;
                    break;
                }

                if (progress < step)
                {
                    currentProgressId = i;
                    break;
                }
            }

            // For example, a previous id of 1 and a new id of 2 gives one step passed.
            stepsPassed = currentProgressId - _previousProgressId;
            _previousProgressId = currentProgressId;
            return currentProgressId;
        }

        public int GetCurrentProgress()
        {
            return GetProgressiveState().currentProgress;
        }

        /// <summary>
        /// Distance from the current progress to the step at index currentProgressId. With steps
        /// [10, 25, 40], id 2 and progress 30, the result is 40 - 30 = 10. It is zero when the
        /// ladder is complete or the id is already the step count.
        /// </summary>
        public int GetRemainToReachProgress(int currentProgressId, int currentProgress)
        {
            var remainToReachProgress = 0;

            if (IsProgressCompleted)
            {
                return remainToReachProgress;
            }
            
            if (currentProgressId == _progressiveSteps.Count)
            {
                return remainToReachProgress;
            }

            remainToReachProgress = _progressiveSteps[currentProgressId] - currentProgress;
            
            // When the progress sits exactly on that step, the next step's distance is used
            // instead.
            if(remainToReachProgress == 0)
            {
                remainToReachProgress = _progressiveSteps[currentProgressId+1] - currentProgress;
            }
            
            return remainToReachProgress;
        }

        /// <summary>
        /// Appends to the step list without clearing it first. It returns early when the start
        /// response has no progressive states.
        /// </summary>
        public void InitProgress()
        {
            var progressiveStates = _startGameResponseProvider.Response.SpinResponse.ProgressiveStates;
            if (progressiveStates == null)
            {
                return;
            }

            foreach (var state in progressiveStates)
            {
                if (state.checkpoints == null)
                {
                    continue;
                }
                
                foreach (var checkpoint in state.checkpoints)
                {
                    // Only checkpoints of this win type become steps; their coordinate is the
                    // progress value at which the step is reached.
                    if (checkpoint.winType == "CHANGE_MODE")
                    {
                        _progressiveSteps.Add(checkpoint.coordinate);
                    }
                }
            }
            // Seeds the remembered id from the id of the first progressive state.
            _previousProgressId = progressiveStates.FirstOrDefault().id;
        }

        private ProgressiveState GetProgressiveState()
        {
            return GetCurrentResponse().GetProgressiveState(1);
        }

        /// <summary>
        /// Before any spin has a previous response, the start-game response is the source of
        /// progress.
        /// </summary>
        private SpinResponse GetCurrentResponse()
        {
            if (_responseProvider.Previous == null)
            {
                return _startGameResponseProvider.Response.SpinResponse;
            }

            return _responseProvider.Current;
        }

        /// <summary>
        /// In book super free-spin modes, subtracts a step value from the raw progress. The mode's
        /// position in the mode list picks the step, and the last mode uses the final step. With
        /// steps [10, 25, 40], the second mode id and progress 30, the result is 30 - 25 = 5.
        /// </summary>
        public int GetCorrectProgress(int currentProgress)
        {
            if (IsCorrectModeIdRequired == false)
            {
                return currentProgress;
            }

            var stepProgressToSubtract = 0;

            var freeSpinModeId = _responseProvider.Current.freeSpinModeId;
            var iterationNumber = _modeIdConfig.BookSuperFreeSpinsModeIdsList.FirstIndexOf(i => i == freeSpinModeId);

            if (freeSpinModeId == _modeIdConfig.BookSuperFreeSpinsModeIdsList.Last())
            {
                stepProgressToSubtract = GetProgressiveSteps.Last();
            }
            else
            {
                stepProgressToSubtract = GetProgressiveSteps[iterationNumber];
            }

            return currentProgress - stepProgressToSubtract;
        }
    }
}
