/*
 * Layout element control for a prize coins node; its one addition finds the end node for sparkle
 * particles.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Screen;
using MazeElementUnit = Monosyne.Unit;
using Slots.Common.Scene.Resources;
using Monosyne.Localization.Parameters;

namespace ZALVETIA.Common.UI.UserInterface.Maze
{
    [NotUniquePerMoment(2)]
    public class PrizeCoinsUiControl : LayoutElementUiControl
    {
        public PrizeCoinsUiControl(BoundsLayoutElementNode rootNode) : base(rootNode)
        {
        }


        /// <summary>
        /// Not cached: the lookup runs again on every read, and the ControlNode found is returned
        /// as a ContainerNode.
        /// </summary>
        public ContainerNode SparklesUpgradedPrizeDestination
        {
            get { return _sceneObject.FindById<ControlNode>("particlesHolderEnd"); }

        }
    }

}
