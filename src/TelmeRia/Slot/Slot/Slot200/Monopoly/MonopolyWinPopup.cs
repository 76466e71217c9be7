/*
 * Shared base for board game prize popups: after components initialize it holds the close button
 * and the "coins_text" node, SetPrize writes the amount with comma separators, and closing
 * completes ShowCompletionSource with false so a caller can await dismissal.
 */
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace TelmeRia.Slot.Slot.Slot200.Monopoly
{
    public abstract class MonopolyWinPopup : PopupV3Layout<Unit>
    {
        private ButtonNode _closeBtn;
        private BitmapTextNode _winText;

        public TaskCompletionSource<bool> ShowCompletionSource { get; }

        public MonopolyWinPopup(ContainerNode node) : base(node)
        {
            ShowCompletionSource = new TaskCompletionSource<bool>();
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            _closeBtn = FindById<ButtonNode>("close_btn");
            _closeBtn.Clicked += ClosePopup;

            _winText = FindById<BitmapTextNode>("coins_text");
        }

        public void SetPrize(double value)
        {
            _winText.TextRenderer.Text = value.ToCommaSeparatedString();
        }

        private void ClosePopup()
        {
            // Unhooking first stops further clicks from running Close a second time.
            _closeBtn.Clicked -= ClosePopup;
            Close();

            // TrySetResult leaves an already completed source as it is instead of throwing.
            ShowCompletionSource.TrySetResult(false);
        }
    }
}
