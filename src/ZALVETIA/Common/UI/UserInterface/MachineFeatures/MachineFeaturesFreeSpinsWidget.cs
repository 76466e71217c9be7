/*
 * Binds the free-spins widget scene resource to a control, finds its machine placeholder and two
 * text nodes by id, and writes a free-spins benefit into the texts. The node fields stay null
 * until InitializeComponents has looked them up, so RenderBenefit relies on that having run first.
 */
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.MachinePurchase;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.MachineFeatures
{
    [NotUniquePerMoment]
    [SceneResource("MachineFeatures/Widget/freeSpins.object")]
    public class MachineFeaturesFreeSpinsWidget : UiControl
    {
        public ContainerNode ImagePlaceholder => _machine_placeholder;

        protected ControlNode _machine_placeholder;

        protected BitmapTextNode _coinsText;
        protected BitmapTextNode _fsText;

        public MachineFeaturesFreeSpinsWidget(AbstractNode rootNode) : base(rootNode)
        {
        }


        public void RenderBenefit(MachineFreeSpinsBenefitInfo benefit)
        {
            // The bet value is set as formatted text, while the spin count below goes through the
            // renderer's numeric Number property instead.
            _coinsText.TextRenderer.Text = benefit.BetValue.ToCommaSeparatedString();
            _fsText.TextRenderer.Number = benefit.SpinAmount;
        }


        protected override void InitializeComponents()
        {
            // Found as a ControlNode but exposed through ImagePlaceholder only as a ContainerNode.
            _machine_placeholder = _sceneObject.FindById<ControlNode>("machine_placeholder");
            _coinsText = _sceneObject.FindById<BitmapTextNode>("CoinsText");
            _fsText = _sceneObject.FindById<BitmapTextNode>("fsText");
            
            base.InitializeComponents();
        }
    }
}
