using Monosyne.Scene.V3.Layout;
using ZALVETIA.Common.UI.UserInterface.UserCenter.BonusButtons;

namespace ZALVETIA.Common.UserInterface.AlwaysWinMachine
{
    /// <summary>
    /// The always-win machine button of the user center's bonus buttons; AwmPriorityBehavior shows it first.
    /// </summary>
    public class AwmButtonUiControl : UserCenterBonusButtonItemLayout
    {
        public AwmButtonUiControl(BoundsLayoutElementNode root) : base(root)
        {
        }
    }
}
