using System.Threading.Tasks;
using Monosyne.Scene.V3;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.MonsterMiniGame
{
    /// <summary>
    /// A mini game wheel scene: the node the page places in its wheel holder, its prize wheel and weapon
    /// wheel (set by each scene when it is initialized) and the animation that marks the sector it stopped on.
    /// </summary>
    public abstract class WheelBase : UiControl
    {
        protected WheelBase(AbstractNode rootNode) : base(rootNode)
        {
        }

        public abstract AbstractNode WheelNode { get; }

        public PrizeWheel PrizeWheel { get; protected set; }

        public WeaponWheel WeaponWheel { get; protected set; }

        protected abstract Task ShowSpotedAnimation();
    }
}
