/*
 * Plays the scatter minigame's pick sequence. A pressed button reveals either its multiplier or,
 * on a jackpot, a particle fly-to-total animation. The finish step writes the values of the
 * unpicked buttons and dims them, waits, resets background sounds, and awaits an optional
 * win-popup callback. The callback is attached through the fluent WithWinPopup; without it, the
 * final step completes at once.
 */
using System;
using System.Threading.Tasks;

using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components.PopupsComponents.Scatter;

using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

using static Monosyne.Ext.GameComponentExtensions;
using static Monosyne.Ext.NodeExtensions;
using static Monosyne.Ext.TypeExtensions;

namespace TelmeRia.Slot.Slot.Slot112.ProgressPanel
{
    public class Slot112ScatterMinigamePopup : ScatterMinigamePopupV3
    {
        #region Constants

        private const int WaitDuration         = 1000;
        private const int ShowWinPopupDelay    = 2000;
        private const int Thousand             = 1000;
        private const int Million              = 1000000;
        private const int FlyFromPepperDuration = 500;
        private const string FlyParticle       = "fly_partical";
        private const string WinFlyPoint       = "point_center";
        private const string JackpotText       = "JACKPOT!";
        private const string PepperSounds      = "sounds_item";
        private const string JackpotState      = "jackpot";

        #endregion

        #region Fields

        /// <summary>
        /// Receives the jackpot flag and the prize truncated to long; null means no popup is shown.
        /// </summary>
        private Func<bool, long, Task> _winPopupDelegate;

        #endregion

        #region Construction

        public Slot112ScatterMinigamePopup(ContainerNode node) : base(node)
        {
        }

        #endregion

        #region Public methods

        public Slot112ScatterMinigamePopup WithWinPopup(Func<bool, long, Task> winPopup)
        {
            _winPopupDelegate = winPopup;
            return this;
        }

        public void ConfigurePopupComponents(double winAmount)
        {
            var textNode = _sceneObject.BfSearch<BitmapTextNode>("totalwin_text");
            textNode.TextRenderer.Text = winAmount.ToCommaSeparatedString();
        }
        
        #endregion

        #region Overrides

        protected override Task ProcessButtonClickAsync(ScatterResponse result)
        {
            // The pressed button's index selects its ScatterInfo, so ScatterInfos must be in the
            // same order as Buttons.
            var multiplier = result.ScatterInfos[Buttons.IndexOf(PressedButton)].ProgressiveMultiplier;
            var pepperSound = _sceneObject.BfSearch<ControlNode>(PepperSounds);
            if (!result.JackpotWon)
                return BuildMultiplierAnimation(multiplier, pepperSound);

            return BuildJackpotAnimation(pepperSound);
        }

        private Task BuildMultiplierAnimation(double multiplier, ControlNode pepperSound)
        {
            SetButtonText(PressedButton, ToRoundedString(multiplier));
            // Waits for the pepper's "down" state, then posts "win" to the pepper and the button
            // together while holding for the button's win duration plus 1000.
            return StartActionAsync(new SequenceInterval(
                pepperSound.PostStateMachineEventAndWait("down"),
                new ParallelInterval(
                    new FuncIntervalAction(() => pepperSound.PostStateMachineEvent("win")),
                    new FuncIntervalAction(() => PressedButton.PostStateMachineEvent("win")),
                    new EmptyIntervalAction(PressedButton.FindStateDuration("win")+1000)
                )
            ));
        }

        private Task BuildJackpotAnimation(ControlNode pepperSound)
        {
            SetButtonText(PressedButton, JackpotText);
            var particle = _sceneObject.BfSearch<ControlNode>(FlyParticle);
            var totalWin = _sceneObject.BfSearch<ControlNode>("total_win");
            // Waits for "down", posts the jackpot state, then pauses FlyFromPepperDuration. The
            // particle moves to the button and takes "fly", moves to the center point over 1000,
            // and resets to "default". The sequence ends when the total win's "win" state
            // finishes.
            return StartActionAsync(new SequenceInterval(
                pepperSound.PostStateMachineEventAndWait("down"),
                new FuncIntervalAction(() =>
                {
                    PressedButton.PostStateMachineEvent(JackpotState);
                    pepperSound.PostStateMachineEvent(JackpotState);
                   new EmptyIntervalAction(PressedButton.FindStateDuration("win"));
                }),
                new EmptyIntervalAction(FlyFromPepperDuration),
                new MoveToObjectV3(particle, PressedButton) {DurationInMilliseconds = FlyFromPepperDuration}
                    .WithInterpolateFunction(Vector2D.LinearInterpolation),
                new FuncIntervalAction(() => particle.PostStateMachineEvent("fly")),
                new MoveToObjectV3(particle, _sceneObject.BfSearch<AbstractNode>(WinFlyPoint))
                    {DurationInMilliseconds = 1000}.WithInterpolateFunction(Vector2D.LinearInterpolation),
                new FuncIntervalAction(() => particle.PostStateMachineEvent("default")),
                totalWin.PostStateMachineEventAndWait("win")
            ));
        }

        protected override async Task ProcessFinishSequenceAsync(ScatterResponse clickResult, int selectedIndex)
        {
            // The selected button is skipped because its text was already set during the click
            // animation.
            for (int i = 0; i < Buttons.Count; i++)
                if (i != selectedIndex)
                {
                    // A multiplier of zero or less is shown as the jackpot text. For example, 0
                    // shows "JACKPOT!" and 2500 shows "2,500".
                    var multiplierValue = clickResult.ScatterInfos[i].ProgressiveMultiplier > 0
                        ? ToRoundedString(clickResult.ScatterInfos[i].ProgressiveMultiplier)
                        : JackpotText;
                    SetButtonText(Buttons[i], multiplierValue);
                    Buttons[i].PostStateMachineEvent("dimmed");
                }

            // Часть анимаций выигрыша асинхронная, поэтому ждем их окончания перед показом попапа
            await GameTimer.Wait(ShowWinPopupDelay, _sceneObject.FramePulse, _cancelationToken);

            _sceneObject.BfSearch<ControlNode>("bg_sounds").PostStateMachineEvent("default");
            
            // The cast to long truncates any fraction of ProgressivePrize.
            await ShowWinPopup(clickResult.JackpotWon, (long)clickResult.ProgressivePrize);
        }

        private Task ShowWinPopup(bool isWonJackpot, long winAmount)
        {
            // With no callback, an already completed task lets the finish sequence end at once.
            return _winPopupDelegate != null
                ? _winPopupDelegate(isWonJackpot, winAmount)
                : Task.FromResult(true);
        }

        private void SetButtonText(ButtonNode button, string text)
        {
            button.FindByType<BitmapTextNode>().ForEach(textNode => textNode.TextRenderer.Text = text);
        }

        /// <summary>
        /// Values of a million or more are divided by Million and get "M". Values from 10,000 up
        /// are divided by Thousand and get "K", so 15000 becomes 15 with "K". Anything below
        /// 10,000, such as 9999, is printed in full.
        /// </summary>
        private string ToRoundedString(double value)
        {
            if (value >= Million)
                return (value / Million).ToCommaSeparatedStringWithFractional() + "M";

            if (value >= 10 * Thousand)
                return (value / Thousand).ToCommaSeparatedStringWithFractional() + "K";

            return value.ToCommaSeparatedString();
        }
        #endregion
    }
}
