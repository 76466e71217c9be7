/*
 * Shows a coupon reward whose discount is written into a single text node found during
 * InitializeComponents.
 */
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Slots.Common.Utils;

namespace ZALVETIA.Common.UI.UserInterface.Pet.Milestones
{
    [SceneResource("Pet/RewardIcons/coupon.object")]
    public class PetMilestoneCouponUiControl : UiControl
    {
        /// <summary>
        /// Write-only property: the discount is not stored, only rendered, as a string produced by
        /// the shortening extension with these arguments and the "#,0" pattern.
        /// </summary>
        public int Discount
        {
            set => _value.TextRenderer.Text = value
                .ToShortenedString(4, 1, "#,0");
        }

        protected BitmapTextNode _value;

        public PetMilestoneCouponUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void InitializeComponents()
        {
            _value = _sceneObject.FindById<BitmapTextNode>("value");
            
            base.InitializeComponents();
        }
    }
}
