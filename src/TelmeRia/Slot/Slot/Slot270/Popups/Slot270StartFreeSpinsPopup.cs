/*
 * A start-free-spins popup that extends the base start popup with watermark counters and a page
 * switch. InitializeComponents collects the pages node and every node with the id
 * WatermarkCounter. Init needs those lookups done first and writes the same amount into all
 * counters.
 */
using System.Collections.Generic;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups.FreeSpins.Start.V3;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot270.Popups
{
    [SlotResource("slot/popups/freespins/start/scene.object")]
    public class Slot270StartFreeSpinsPopup : StartFreeSpinsPopup
    {
        private AbstractNode _popupPagesObject;
        private List<AbstractTextRendererNode> _watermarkAmountText;

        public Slot270StartFreeSpinsPopup(ContainerNode node) : base(node)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            _popupPagesObject = _sceneObject.FindById<AbstractNode>("pages");
            _watermarkAmountText = _sceneObject.FindAllById<AbstractTextRendererNode>("WatermarkCounter");
        }

        public void Init(string state, int count, int pageId, int watermarkAmount)
        {
            SetFreeSpinsCount(count);

            _watermarkAmountText.ForEach(i => { i.TextRenderer.Text = watermarkAmount.ToString(); });

            // A pageId of 3 posts "page3". The state event that follows is not awaited.
            _popupPagesObject.PostStateMachineEvent($"page{pageId}");
            _sceneObject.PostStateMachineEventAsync(state, _cancelationToken);
        }
    }
}
