using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources.Slot;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot
{
    /// <summary>
    /// The in-game win popup of a jackpot or a feature: shows the win in its "totalwin_text" node and
    /// closes from its back button. The scene path is the first value given to the control factory.
    /// </summary>
    [DynamicSlotResource("{slot/popups/jackpot/scene.object}")]
    public class InnerJackpotPopupV3 : PopupV3Layout<Unit>
    {
        private GameTimer _autoCloseTimer;

        public InnerJackpotPopupV3(ContainerNode node) : base(node)
        {
        }

        protected AbstractTextRendererNode TotalWinTxt { get; set; }

        protected ButtonNode BackButton { get; private set; }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            TotalWinTxt = _sceneObject.FindById<AbstractTextRendererNode>(DefaultPopupIds.TotalWinText);
            BackButton = _sceneObject.FindById<ButtonNode>(DefaultPopupIds.BackButton);
            if (BackButton != null)
                BackButton.Clicked += Close;
        }

        public void SetWin(long winAmount)
        {
            TotalWinTxt.TextRenderer.Text = winAmount.ToCommaSeparatedString();
        }

        /// <summary>
        /// Closes the popup by itself once the milliseconds have passed on the game's frame pulse.
        /// </summary>
        protected void InitAutoClose(int delay)
        {
            _autoCloseTimer?.Stop();
            _autoCloseTimer = new GameTimer(delay, FramePulse, GameTimer.TimerMode.Once);
            _autoCloseTimer.Elapsed += Close;
        }

        protected override void Dispose(bool disposing)
        {
            _autoCloseTimer?.Stop();
            if (BackButton != null)
                BackButton.Clicked -= Close;
            base.Dispose(disposing);
        }
    }
}
