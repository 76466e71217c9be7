/*
 * Handles the results of the Slot177 wheel bonus on the reels side. The bonus counts only for
 * spins whose minigameId is among the bonus's ids. Each result goes to one of three paths: a
 * jackpot message, a coins popup, or the base result handling. For coins, AnimateCoinsPopup shows
 * the Slot177 popup over a dimming layer and returns a task. That task completes only after the
 * back button is pressed and the coins have flown to the footer win text while the popup hides.
 */
using System.Threading.Tasks;
using Slots.Common.Utils;
using Slots.Common.Utils.AnimatePropertyActions;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Ext.Scene;
using Monosyne.Scene.V3;
using Slots.Common;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.Events.BonusEndEvents;
using TelmeRia.Slot.Slot.Slot134.Scatter;

namespace TelmeRia.Slot.Slot.Slot177.Scatter
{
    internal class Slot177WheelOfFortuneComponent : Slot134WheelOfFortuneComponent
    {
        protected override bool IsAvailableBonus => Bonus.BonusIds.Contains(SpinResult.minigameId);

        public Slot177WheelOfFortuneComponent(Slot177WheelOfFortuneBonus bonusGame) : base(bonusGame) { }

        protected override void ProcessInnerResult(ProgressBonusResult result)
        {
            // A jackpot win outranks a progressive prize, and a result with neither goes to the
            // base ProcessResult.
            if (result.IsJackpotWon)
            {
                ProcessJackpotResult();
            }
            else if (result.ProgressivePrize > 0)
            {
                // Started without being awaited, so ProcessInnerResult returns before the coins
                // animation ends.
                ProcessCoinsResultAsync(result);
            }
            else
            {
                ProcessResult(result);
            }
        }
        
        private void ProcessJackpotResult()
        {
            MachineEnvironment.EventAggregator.SendMessage<BonusJackpotWin>();
        }

        protected override Slot134CoinsPopup CreateCoinsPopup()
        {
            return MachineEnvironment.SlotUiControlFactory.CreateAndInitialize<Slot177CoinsPopup>();
        }

        protected override Task AnimateCoinsPopup(Slot134CoinsPopup popup)
        {
            // The cast holds because CreateCoinsPopup creates a Slot177CoinsPopup.
            var slot177Popup = (Slot177CoinsPopup) popup;
            var awaiter = new TaskCompletionSource();
            
            slot177Popup.BackButtonClicked += () => FlyCoinsAsync(slot177Popup, awaiter);
            
            // Dimming layer at 0.8; DrawOrder -1 puts it behind the popup's other children.
            var bgFade = new FadeWidgetNode(popup.Game, 0.8f)
            {
                DrawOrder = -1,
            };
            
            var camera = MachineEnvironment.SlotScene.GetTransformModel();
            
            var fadeRectangle = bgFade.FadeRectangle;
            // Divides the size by the slot scene scale; for example, a 1920-wide rectangle under
            // scale 2 becomes 960 wide, offsetting that scale.
            bgFade.FadeRectangle = new RectangleF(
                fadeRectangle.X,
                fadeRectangle.Y,
                fadeRectangle.Width / camera.Scale.X,
                fadeRectangle.Height / camera.Scale.Y);
            
            popup.AddChild(bgFade);

            popup.Show();

            // Only FlyCoinsAsync completes this task, so it stays pending until the back button is
            // clicked.
            return awaiter.Task;
        }
        
        private async void FlyCoinsAsync(Slot177CoinsPopup popup, TaskCompletionSource awaiter)
        {
            var winText = MachineEnvironment.Footer.SlotFooter.WinText;
            // Target is the centre of the footer win text: its world position plus half its
            // rendered size.
            var endPosition = winText.TransformModel.WorldTransform.Position + winText.TextRenderer.Size.GetMidpoint();
            
            var hideDuration = popup.GetHideDuration();
            
            // The move lasts as long as the hide state, so the flight and the hide end together.
            var moveAction = new MoveToPositionActionV3(popup.CoinsObject, endPosition, hideDuration);
            
            var moveWithHide = new ParallelInterval(new AbstractIntervalAction[]
            {
                popup.GetHideAction(),
                moveAction.WithInterpolateFunction(Vector2D.LinearInterpolation)
            });
            
            var launcher = new ActionLauncher(popup.Game.FramePulse, null);
            await launcher.StartActionAsync(moveWithHide);
            
            // TrySetResult lets a second back click finish without throwing on an already
            // completed task.
            awaiter.TrySetResult();
        }
    }
}
