using Monosyne.Scene.V3.Layout;
using ZALVETIA.Common.UI.UserInterface.UserCenter.BonusButtons;

namespace ZALVETIA.Common.UI.UserInterface.TimeTravelBonus.ButtonScene
{
    /// <summary>
    /// The time travel bonus button of the user center's bonus buttons; TtbPriorityBehavior shows it first.
    /// </summary>
    public class TtbButtonUiControl : UserCenterBonusButtonItemLayout
    {
        public TtbButtonUiControl(BoundsLayoutElementNode root) : base(root)
        {
        }
    }
}
