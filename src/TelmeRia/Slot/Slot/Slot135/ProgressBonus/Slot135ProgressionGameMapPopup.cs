/*
 * Animated map popup that advances a row of progress points and then either shows a coin win or
 * closes. SetProgress clamps the target point, lights the points before it, dims the rest and
 * starts a fire-and-forget sequence. That sequence waits, plays the target point's win animation,
 * and waits again. It then shows the coin panel when the win is positive, or closes at once.
 * Collecting coins hides the panel and closes the popup after a further delay.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using TelmeRia.Shared;
using TelmeRia.Slot.MoveToMonosyneOrHelpers;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Utils;
using Slots.Common.Scene.Resources.Slot;
using System.Collections.Generic;
using System.Threading.Tasks;
using Monosyne.Components;

namespace TelmeRia.Slot.Slot.Slot135.ProgressBonus
{
    [SlotResource("slot/popups/progressive_map/scene.object")]
    public class Slot135ProgressionGameMapPopup : PopupV3Layout<Unit>
    {
        private const string PointsPattern = "item_{0}";

        private const int StartDuration = 1000; //msec

        private const int EndDuration = 500;

        private const int CloseDuration = 6000;

        private List<ControlNode> _points;

        private ControlNode _winCoinsPopup;

        private TextRendererNode _winAmountTextNode;

        private ButtonNode _collectCoinsButton;

        private ButtonNode _closeButton;

        private int _currentPoint;

        private long _winAmount;

        public Slot135ProgressionGameMapPopup(ContainerNode node) : base(node)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            
            _closeButton = _sceneObject.BfSearch<ButtonNode>("close");
            _winCoinsPopup = _sceneObject.BfSearch<ControlNode>("win_pay");
            _winAmountTextNode = _winCoinsPopup.BfSearch<TextRendererNode>("pay_text");
            _collectCoinsButton = _winCoinsPopup.BfSearch<ButtonNode>("collect_button");
            _points = _sceneObject.FindAllByPattern<ControlNode>(PointsPattern);
        }

        public void SetProgress(int currentPoint, long winAmount)
        {
            // Clamped to the existing points. With 10 points, an input of 12 becomes 9 and -1
            // becomes 0.
            _currentPoint = MathHelper.Clamp(currentPoint, 0, _points.Count - 1);
            _winAmount = winAmount;

            for (var i = 0; i < _points.Count; i++)
            {
                // Only points strictly before the current one are shown. The current point stays
                // dimmed until IncrementProgressAsync animates it.
                _points[i].PostStateMachineEvent(i < _currentPoint ? "show" : "dimmed");
            }

            // Not awaited, so SetProgress returns immediately and the sequence runs on the game
            // timer.
            ShowNextPointAsync();
        }

        private async void ShowNextPointAsync()
        {
            await IncrementProgressAsync();
            if (_winAmount > 0)
            {
                ShowWinCoinsPopup();
            }
            else
            {
                Close();
            }
        }

        private async Task IncrementProgressAsync()
        {
            await GameTimer.Wait(StartDuration, FramePulse);

            var point = _points[_currentPoint];
            // The win animation is awaited before the point switches to its steady shown state.
            await point.PostStateMachineEventAsync("win");
            point.PostStateMachineEvent("show");

            await GameTimer.Wait(EndDuration, FramePulse);
        }

        private void ShowWinCoinsPopup()
        {
            _winAmountTextNode.TextRenderer.Text = StringFormater.StringSeparatedByCommaFromNumber(_winAmount);
            // The handler is attached only when the coin panel is shown, so the collect button
            // does nothing for zero wins.
            _collectCoinsButton.Clicked += OnCollectCoinsClicked;
            _winCoinsPopup.PostStateMachineEvent("show");
        }

        private void OnCollectCoinsClicked()
        {
            _winCoinsPopup.PostStateMachineEvent("default");
            // Posts the up state to the close button, then closes after CloseDuration (6000 ms) on
            // the game timer.
            _closeButton.PostStateMachineEvent("up");
            WaitAndClose();
        }

        private async void WaitAndClose()
        {
            await GameTimer.Wait(CloseDuration, FramePulse);

            Close();
        }
    }
}
