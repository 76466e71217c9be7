/*
 * Stores the latest loading progress and raises ProgressChanged on every SetProgress call, even
 * when the value is unchanged.
 */
using System;

namespace TelmeRia.Shared.SlotGame.Loading
{
    public class SlotLoadingController : ISlotLoading
    {
        private float _currentProgress;

        public event Action<float> ProgressChanged;

        public void SetProgress(float value)
        {
            _currentProgress = value;
            ProgressChanged?.Invoke(_currentProgress);
        }
    }
}
