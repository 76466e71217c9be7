/*
 * Shows the end-of-free-spins popup. After the base setup it finds a watermark counter text and a
 * page node. Init must come after that setup: it fills in the spin count, the win and the
 * watermark total, picks a page, and then starts the popup's own state event.
 */
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot270.Popups
{
    internal class Slot270EndFreeSpinsPopup : ZALVETIA.Common.UI.UserInterface.Popups.FreeSpins.End.V3.EndFreeSpinsPopup
    {
        private AbstractTextRendererNode _watermarkAmountText;
        private AbstractNode _popupPagesObject;
        public Slot270EndFreeSpinsPopup(ContainerNode node) : base(node)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            _watermarkAmountText =  _sceneObject.FindById<AbstractTextRendererNode>("WatermarkCounter");
            _popupPagesObject =  _sceneObject.FindById<AbstractNode>("win");
        }

        public void Init(string state, int pageId, int count, double winAmount, int watermarkAmount)
        {
            SetFreeSpinCount(count);
            SetWinAmount(winAmount);
            _watermarkAmountText.TextRenderer.Text = watermarkAmount.ToString();
            // For example, pageId 2 posts "page2" to the win node, and this happens before the
            // popup-wide state event below.
            _popupPagesObject.PostStateMachineEvent($"page{pageId}");
            _sceneObject.PostStateMachineEventAsync(state, _cancelationToken);
        }
    }
}
