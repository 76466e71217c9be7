using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace ZALVETIA.Common.UI.UserInterface.Popups.FreeSpins.End.V3
{
    /// <summary>
    /// The end of free spins popup: shows the spins played and the coins won, takes the scene's win,
    /// lose or other state, and closes from its back button.
    /// </summary>
    public class EndFreeSpinsPopupBase : PopupV3Layout<Unit>, IEndFreeSpinsPopup
    {
        private const string FreeSpinsCountText = "spinsWin_text";

        private AbstractTextRendererNode _freeSpinsCountText;
        private AbstractTextRendererNode _winAmountText;
        private ButtonNode _backButton;

        public EndFreeSpinsPopupBase(ContainerNode node) : base(node)
        {
        }

        public GameComponent RootAsGameComponent => Root;

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _freeSpinsCountText = _sceneObject.FindById<AbstractTextRendererNode>(FreeSpinsCountText);
            _winAmountText = _sceneObject.FindById<AbstractTextRendererNode>(DefaultPopupIds.TotalWinText);
            _backButton = _sceneObject.FindById<ButtonNode>(DefaultPopupIds.BackButton);
            if (_backButton != null)
                _backButton.Clicked += Close;
        }

        public void SetFreeSpinCount(int count)
        {
            _freeSpinsCountText.TextRenderer.Text = count.ToString();
        }

        /// <summary>
        /// Nothing won shows a plain "0".
        /// </summary>
        public void SetWinAmount(double amount)
        {
            _winAmountText.TextRenderer.Text = amount > 0 ? amount.ToCommaSeparatedString() : DefaultPopupIds.Zero;
        }

        public void ShowWinState()
        {
            ShowCustomState(DefaultPopupIds.Win);
        }

        public void ShowLoseState()
        {
            ShowCustomState(DefaultPopupIds.Lose);
        }

        /// <summary>
        /// The state id must be one of the scene's states.
        /// </summary>
        public void ShowCustomState(string stateId)
        {
            _sceneObject.PostStateMachineEvent(stateId);
        }

        protected override void Dispose(bool disposing)
        {
            if (_backButton != null)
                _backButton.Clicked -= Close;
            base.Dispose(disposing);
        }
    }
}
