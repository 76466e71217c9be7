using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.PetCommon.WashMe
{
    /// <summary>
    /// The free spins counter the pet's wash-me feature puts into the slot footer's custom indicator holder.
    /// </summary>
    [SceneResource("PetCommon/WashMeFreeSpinsPanel/freeSpinsPanel.object")]
    public class PetWashMeFreeSpinsPanelUiControl : UiControl
    {
        private AbstractTextRendererNode _counterText;

        public PetWashMeFreeSpinsPanelUiControl(AbstractNode rootNode) : base(rootNode) { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _counterText = _sceneObject.FindById<AbstractTextRendererNode>("freeSpinsCounter");
        }

        public void SetFreeSpinsCounterValue(int counter)
        {
            _counterText.TextRenderer.Text = counter.ToString();
        }
    }
}
