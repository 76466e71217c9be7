using Monosyne.Scene.V3.Layout;
using ZALVETIA.Common.UI.UserInterface.UserCenter.BonusButtons;

namespace ZALVETIA.Common.UI.UserInterface.SuperBonus
{
    /// <summary>
    /// The super bonus wheel button of the user center's bonus buttons; SbPriorityBehavior shows it first.
    /// </summary>
    public class SuperBonusLobbyWheelIconControl : UserCenterBonusButtonItemLayout
    {
        public SuperBonusLobbyWheelIconControl(BoundsLayoutElementNode root) : base(root)
        {
        }
    }
}
