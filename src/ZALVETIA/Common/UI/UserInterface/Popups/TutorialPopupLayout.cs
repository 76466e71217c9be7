/*
 * Adds no logic of its own: the swipe table, page creation and button hooks all come from
 * TutorialPopupBase. The marker interfaces only declare which scene behaviors may attach to the
 * popup.
 */
using ZALVETIA.Common.UI.Model.SceneBehaviors;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Screen;
using Slots.Common.Scene;

namespace ZALVETIA.Common.UI.UserInterface.Popups {
    /// <summary>
    /// Tutorial popup that accepts the layout variants of the centering, orientation and scaling
    /// behaviors.
    /// </summary>
    public class TutorialPopupLayout<TPage, TPageFactory, TResult> :
        TutorialPopupBase<TPage, TPageFactory, TResult>,
        ISceneBehaviorTarget<CenterOnScreenLayoutBehavior>,
        ISceneBehaviorTarget<ChangeOrientationLayoutBehavior>,
        ISceneBehaviorTarget<ScalableLayoutBehavior>
        where TPage : ScrollItemUiControl where TPageFactory : ITutorialPageFactory {
        /// <summary>
        /// Protected, so only a subclass can build it. The arguments go unchanged to the base, and
        /// CreateTable must still run before any paging call.
        /// </summary>
        protected TutorialPopupLayout(
            ContainerNode node,
            ScreenManager screenManager,
            TPageFactory pageFactory
        ) : base(node, screenManager, pageFactory) {
        }
    }
}
