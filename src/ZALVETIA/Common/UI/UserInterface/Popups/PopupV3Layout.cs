/*
 * Generic popup marked as a target for the centering, orientation-change and scaling layout
 * behaviors; it adds no members and only passes the node to its base.
 */
using ZALVETIA.Common.UI.Model.SceneBehaviors;
using ZALVETIA.Common.UserInterface.Popups;
using Monosyne.Scene.V3;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Popups {
    public class PopupV3Layout<T> : PopupV3Base<T>, ISceneBehaviorTarget<CenterOnScreenLayoutBehavior>,
        ISceneBehaviorTarget<ChangeOrientationLayoutBehavior>,
        ISceneBehaviorTarget<ScalableLayoutBehavior> {
        protected PopupV3Layout(ContainerNode node) : base(node) {
        }
    }
}
