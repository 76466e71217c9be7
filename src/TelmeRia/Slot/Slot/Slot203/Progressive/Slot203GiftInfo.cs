/*
 * Keeps one gift's progress counter and drives its scene node, found as "gift" plus the gift id
 * under the "fs_gifts" holder. The constructor copies the current and maximum progress from a
 * ProgressiveState and shows them as "current of max". When a flight ends, OnFlyEnded adds one
 * step, refreshes the text, puts the node in "static" and returns the task of its "anim" event.
 * GetWinAnimation marks the win as played, and Reset clears that mark and returns the node to
 * "static".
 */
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot203.Progressive
{
    internal class Slot203GiftInfo
    {
        private readonly ControlNode _scene;
        private readonly BitmapTextNode _progressText;
        private int _currentProgress;
        private int _maxProgress;

        public const string GiftsHolderName = "fs_gifts";        

        public int GiftId { get; }
        public int StateId { get; }
        public int ReelId { get; }
        
        /// <summary>
        /// Also true when the maximum is 0 or progress has gone past it, since UpdateProgress
        /// stores its values unchecked.
        /// </summary>
        public bool IsCompleted { get { return _currentProgress >= _maxProgress; } }

        public bool IsWinAnimationPlayed { get; private set; }

        public Slot203GiftInfo(int giftId, int reelId, ProgressiveState state, GameComponent scene)
        {
            GiftId = giftId;
            StateId = state.id;
            ReelId = reelId;

            _currentProgress = state.currentProgress;
            _maxProgress = state.progressiveSize;

            AbstractNode giftsHolder = scene.FindById<AbstractNode>(GiftsHolderName);
            _scene = giftsHolder.FindById<ControlNode>("gift" + giftId);

            _progressText = _scene.FindById<BitmapTextNode>("gifts_counter");
            
            UpdateProgress(_currentProgress, _maxProgress);

            // A gift that is already complete when built counts its win animation as played.
            if (IsCompleted)
            {
                IsWinAnimationPlayed = true;
            }
        }

        public void UpdateProgress(int progress, int maxProgress)
        {
            _currentProgress = progress;
            _maxProgress = maxProgress;
            UpdateProgressText();
        }

        private void UpdateProgressText()
        {
            _progressText.TextRenderer.Text = _currentProgress + " of " + _maxProgress;
        }

        public void Reset()
        {            
            IsWinAnimationPlayed = false;
            _scene.PostStateMachineEvent("static");
        }

        public Task OnFlyEnded()
        {
            // The counter stops at the maximum: at 10 of 10, a further flight still shows "10 of
            // 10".
            if (_currentProgress < _maxProgress)
            {
                _currentProgress++;
            }

            UpdateProgressText();

            _scene.PostStateMachineEvent("static");

            return _scene.PostStateMachineEventAsync("anim");
        }

        public AbstractIntervalAction GetWinAnimation()
        {
            IsWinAnimationPlayed = true;
            return _scene.GetAnimation("wild");
        }
    }
}
