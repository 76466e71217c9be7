using System.Threading;
using Monosyne.Scene.V3;
using Slots.Common.Images;
using Slots.Common.Screen;
using ZALVETIA.Common.UI.Model.PromotionWheel;

namespace ZALVETIA.Common.UI.UserInterface.BenefitIcons.Icons
{
    /// <summary>
    /// The promotion wheel's benefit icon: Init shows the wheel's own icon, downloaded from the info's
    /// BenefitIconUrl into the icon holder, as the other downloaded benefit icons (CraftingBoxUiControl) do.
    /// </summary>
    public class PromotionWheelBenefitIconUiControl : UiControl
    {
        private readonly ILoadImageHelper _loadImageHelper;
        private ContainerNode _iconHolder;

        public PromotionWheelBenefitIconUiControl(ContainerNode root, ILoadImageHelper loadImageHelper) : base(root)
        {
            _loadImageHelper = loadImageHelper;
        }

        public void Init(IPromotionWheelBenefitInfo info)
        {
            _ = _loadImageHelper.LoadImageAsync(_iconHolder, info.BenefitIconUrl, true, CancellationToken.None);
        }

        protected override void InitializeComponents()
        {
            _iconHolder = _sceneObject.FindById<ContainerNode>("iconHolder");

            base.InitializeComponents();
        }
    }
}
