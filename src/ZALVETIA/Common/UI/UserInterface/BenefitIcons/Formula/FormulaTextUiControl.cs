/*
 * Exposes the string shown by a bitmap text node, which is found by id in the control's scene
 * object, as a single read/write property.
 */
using Monosyne.Renderers;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.BenefitIcons.Formula {
    [NotUniquePerMoment(32)]
    [DynamicSceneResource("UnifiedBenefitIcons/Formula{Standard}/text{White}.object")]
    public class FormulaTextUiControl : TextLayoutElementUiControl {
        protected BitmapTextNode _rewardTxt;

        /// <summary>
        /// The getter and setter both go through the node's TextLineRenderer cast to ITextRenderer,
        /// so they read and write the same Text member.
        /// </summary>
        public string Value {
            get {
                return ((ITextRenderer)((TextRendererNode)_rewardTxt).TextLineRenderer).Text;
            }
            set {
                ((ITextRenderer)((TextRendererNode)_rewardTxt).TextLineRenderer).Text = value;
            }
        }

        public FormulaTextUiControl(TextLayoutElementNode root) : base(root) {
        }

        protected override void InitializeComponents() {
            // The node is looked up before base initialization runs. Until then _rewardTxt is
            // null, and reading or setting Value throws.
            _rewardTxt = _sceneObject.FindById<BitmapTextNode>("rewardTxt");
            base.InitializeComponents();
        }
    }
}
