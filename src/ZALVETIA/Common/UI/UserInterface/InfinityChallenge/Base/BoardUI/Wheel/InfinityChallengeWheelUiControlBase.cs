using Monosyne.Scene.V3;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.Wheel
{
    /// <summary>
    /// Base of the infinity challenge's wheel, as IInfinityChallengeUiControlFactory gives it.
    /// </summary>
    public abstract class InfinityChallengeWheelUiControlBase : UiControl
    {
        protected InfinityChallengeWheelUiControlBase(AbstractNode rootNode) : base(rootNode)
        {
        }
    }
}
