using Monosyne.Scene.V3;

namespace TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot
{
    /// <summary>
    /// The win popup that also shows how many jackpot icons were collected, in its "icons_text" node.
    /// </summary>
    public class InnerJackpotPopupWithCollectedIcons : InnerJackpotPopupV3
    {
        private AbstractTextRendererNode _iconsAmountText;

        public InnerJackpotPopupWithCollectedIcons(ContainerNode node) : base(node)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _iconsAmountText = _sceneObject.FindById<AbstractTextRendererNode>("icons_text");
        }

        public void SetCollectedIconsAmount(int iconsAmount)
        {
            _iconsAmountText.TextRenderer.Text = iconsAmount.ToString();
        }
    }
}
