/*
 * Adds a ScalableLayoutNode child to the node for each bounds layout element that FindByType
 * returns, skipping elements that are already ScalableLayoutNodes. Dispose does nothing.
 */
using ZALVETIA.Common.UI.UserInterface;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Screen;
using Slots.Common.Utils;
using System.Linq;

namespace ZALVETIA.Common.UI.Model.SceneBehaviors
{
    public class ScalableLayoutBehavior : ISceneBehavior
    {
        public void AttachTo(ContainerNode node)
        {
            node.FindByType<BoundsLayoutElementNode>()
                .Where(x => !(x is ScalableLayoutNode))
                .ForEach(x => node.AddChild(new ScalableLayoutNode(x)));
        }

        public void Dispose()
        {
        }
    }
}
