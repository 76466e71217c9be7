/*
 * Adds a text node to the inner jackpot popup that shows how many doubloons were collected.
 */
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Screen;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot101.Jackpot
{
    internal class Slot101JackpotPopup : Shared.Slot.Components.PopupsComponents.InnerJackpot.InnerJackpotPopupV3
    {
        private BitmapTextNode _doubloonsAmountTextNode;

        public Slot101JackpotPopup(ContainerNode node) : base(node)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _doubloonsAmountTextNode = _sceneObject.FindById<BitmapTextNode>("doubloon_count");
        }

        /// <summary>
        /// The node is found in InitializeComponents, so this works only after that has run; the
        /// count is written as plain digits.
        /// </summary>
        public void SetDoubloonsAmount(int value)
        {
            _doubloonsAmountTextNode.TextRenderer.Text = value.ToString();
        }
    }
}
