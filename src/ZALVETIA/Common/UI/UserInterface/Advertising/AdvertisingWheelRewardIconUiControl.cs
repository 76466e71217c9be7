/*
 * Binds a scene object loaded from a templated resource path to the base UI control, adding no
 * behaviour of its own.
 */
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.Advertising
{
    [DynamicSceneResource("IronSource/RewardIcons/{wheelXp}.object")]
    [NotUniquePerMoment(10)]
    public class AdvertisingWheelRewardIconUiControl : UiControl
    {
        public AdvertisingWheelRewardIconUiControl(AbstractNode rootNode) : base(rootNode)
        {

        }
    }
}
