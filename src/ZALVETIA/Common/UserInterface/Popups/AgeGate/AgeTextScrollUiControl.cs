/*
 * A reel entry from the age item scene that writes the text the reel assigns into its "AgeText"
 * node. Up to 100 may exist at once, matching the 100 age entries.
 */
using Monosyne.Scene.V3;
using Slots.Common.Infra;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.Popups.AgeGate
{
    [SceneResource("Popups/AgeGate/ageItem.object")]
    [NotUniquePerMoment(maxInstances: 100)]
    public class AgeTextScrollUiControl : TextScrollNode
    {
        protected BitmapTextNode _ageText;

        public AgeTextScrollUiControl(ContainerNode rootNode) : base(rootNode)
        {
        }

        public override string Text
        {
            set => _ageText.TextRenderer.Text = value;
        }

        protected override void InitializeComponents()
        {
            _ageText = _sceneObject.FindById<BitmapTextNode>("AgeText");

            base.InitializeComponents();
        }
    }
}
