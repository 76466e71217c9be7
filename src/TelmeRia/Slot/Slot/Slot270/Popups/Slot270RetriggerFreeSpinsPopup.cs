/*
 * A free-spins retrigger popup that adds a watermark counter and a page switch to the base start
 * popup. InitializeComponents looks up both scene nodes and must run before Init, which
 * dereferences them.
 */
using ZALVETIA.Common.UI.UserInterface.Popups.FreeSpins.Start.V3;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot270.Popups
{
    [SlotResource("slot/popups/freespins/retrigger/scene.object")]
    public class Slot270RetriggerFreeSpinsPopup : StartFreeSpinsPopup
    {
        private AbstractTextRendererNode _watermarkAmountText;
        private AbstractNode _retriggerPagesObject;

        public Slot270RetriggerFreeSpinsPopup(ContainerNode node) : base(node)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            _watermarkAmountText = _sceneObject.FindById<AbstractTextRendererNode>("WatermarkCounter");
            _retriggerPagesObject = _sceneObject.FindById<AbstractNode>("pages");
        }

        public void Init(string state, int count, int mode, int watermarkAmount)
        {
            SetFreeSpinsCount(count);

            _watermarkAmountText.TextRenderer.Text = watermarkAmount.ToString();

            // The page event is built from the mode, so mode 1 posts "page1". The state event
            // after it is posted without being awaited, so Init returns at once.
            _retriggerPagesObject.PostStateMachineEvent($"page{mode}");
            _sceneObject.PostStateMachineEventAsync(state, _cancelationToken);
        }
    }
}
