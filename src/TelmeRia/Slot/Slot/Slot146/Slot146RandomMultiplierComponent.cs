/*
 * Shows a random-multiplier popup and then counts up the footer win when a spin result has a
 * multiplier above one and a positive win. OnEndMakeRequest reads each response and sets the
 * footer's active flag and multiplier value. Run, called later by the runner, returns at once
 * unless that flag is set. Otherwise it holds the awaiter, shows the popup, animates the win text,
 * and on completion sends a Win event, resumes the game state machine and clears the flag. The
 * popup's hide motion and the coin count share one ActionLauncher created in Initialize.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.Slot.Slot135.ReferenceAnimation;
using TelmeRia.Slot.Slot.Slot146.ExpandableReel;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.Utils;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot146
{
    internal class Slot146RandomMultiplierComponent : SlotComponent, IRunnerComponent
    {
        /// <summary>
        /// Example: a multiplier of 3 is shown as "x3".
        /// </summary>
        private const string MultiplierPattern = "x{0}";
        /// <summary>
        /// Duration passed to the win-text counting animation.
        /// </summary>
        private const int CountCoinsDuration = 1000;
        private readonly Slot146FooterComponent _footer;
        private SlotPopupController _popupController;
        private ActionLauncher _actionLauncher;
        /// <summary>
        /// World-space point the popup hides toward, computed once in Initialize from the footer
        /// win text.
        /// </summary>
        private Vector2D _targetPosition;
        private long _multiplierValue;

        public Slot146RandomMultiplierComponent(Slot146FooterComponent footer)
        {
            _footer = footer;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // Runs on every MakeRequest entry with the current and previous responses.
            GameStateMachine.MakeRequest.ParamedEntered += OnEndMakeRequest;
        }

        public override void Unsubscribe()
        {
            GameStateMachine.MakeRequest.ParamedEntered -= OnEndMakeRequest;
            base.Unsubscribe();
        }

        public override void Initialize()
        {
            base.Initialize();
            _actionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse);
            _popupController = new SlotPopupController(MachineEnvironment.EventAggregator);
            // Transforming the bounding rect midpoint to world space aims the popup at the centre
            // of the win text rather than its origin.
            var widthAddition = _footer.Footer.SlotFooter.WinText.BoundingRect.GetMidpoint();
            _targetPosition = new Vector2D(_footer.Footer.SlotFooter.WinText.CalculateLocalToWorld(widthAddition));
        }

        private void OnEndMakeRequest(SpinResponse current, SpinResponse previous)
        {
            // Falls back to the previous response when current is null. If both are null, the next
            // line throws.
            var spinResult = current ?? previous;
            _multiplierValue = spinResult.RandomEventMultiplier;

            // The flag is only set here, never cleared. Clearing happens in Run's completion
            // callback, so a skipped Run leaves it set for the next spin.
            if (_multiplierValue > 1 && spinResult.WinAmount > 0)
            {
                _footer.IsRandomMultiplierActive = true;
                _footer.MultiplierValue = _multiplierValue;
            }
        }

        /// <summary>
        /// async void, so exceptions escape to the synchronization context. AddRef comes before the
        /// first await so the awaiter stays pending until Release at the end.
        /// </summary>
        public async void Run(Awaiter<bool> awaiter)
        {
            if (!_footer.IsRandomMultiplierActive)
            {
                return;
            }
            awaiter.AddRef();
            await ShowPopupAsync();

            // Counts the win text up to the spin result's winAmount over CountCoinsDuration.
            var countCoinsAction = ActionHelpers.GetAnimateTextLabelDigitAction(_footer.Footer.SlotFooter.WinText, MachineEnvironment.ResponseWrapper.SpinResult.winAmount, CountCoinsDuration);
            // Resuming the state machine and clearing the flag happen only when the count
            // finishes, so the game waits on this animation.
            countCoinsAction.Done += () =>
            {
                MachineEnvironment.EventAggregator.SendMessageAsync(new SlotEvents.Win(MachineEnvironment.ResponseWrapper.SpinResult.winAmount));
                GameStateMachine.Resume();
                _footer.IsRandomMultiplierActive = false;
            };
            // Ends the launcher's current action before starting the count; the popup hide motion
            // was launched on the same launcher.
            _actionLauncher.End();
            await _actionLauncher.StartActionAsync(countCoinsAction);
            awaiter.Release();
        }

        /// <summary>
        /// Sends PopupIsOpened, sets the text, hides the popup toward _targetPosition once it has
        /// shown, and closes it once it has hidden. PopupIsClosed is sent after ShowAsyncV3
        /// completes.
        /// </summary>
        private async Task ShowPopupAsync()
        {
            MachineEnvironment.EventAggregator.SendMessage<SlotEvents.PopupIsOpened>();
            var popup = await MachineEnvironment.SlotUiControlFactory.CreateAndInitializeAsync<Slot146MultiplierPopup>();
            popup.SetMultiplierValue(string.Format(MultiplierPattern, _multiplierValue));
            popup.Showed += () =>
            {
                popup.Hide(_actionLauncher, _targetPosition);
            };
            popup.Hid += () => { popup.Close(); };
            await _popupController.ShowAsyncV3(popup);
            MachineEnvironment.EventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
        }
    }
}
