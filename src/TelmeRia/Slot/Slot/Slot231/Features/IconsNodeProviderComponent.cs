/*
 * Creates an overlay icon node during initialization and attaches it under the
 * "feature_icons_holder" scene node. Feature processors add drawable icons to that node, and each
 * Run clears them. Initialize must run before Clear, Run or any processor creation, because
 * IconsNode is null until then.
 */
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Components;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot231.Features
{
    public class IconsNodeProviderComponent : SlotComponent, IIconsNodeProvider, IRunnerComponent
    {
        public IconsNode IconsNode { get; private set; }

        public override void Initialize()
        {
            base.Initialize();
            IconsNode = new IconsNode(MachineEnvironment.Game);
            IconsNode.DrawOrder = 2;
            // Setting the comparer to null leaves icons without a custom draw-order comparison.
            IconsNode.IconDrawOrderComparer = null;

            MachineEnvironment.SlotScene
                .FindById("feature_icons_holder")
                .AddChild(IconsNode);
        }

        public void Clear()
        {
            IconsNode.DrawableIcons.Clear();
        }

        public void Run(Core.Awaiter<bool> awaiter)
        {
            Clear();
        }
    }
}
