/*
 * Tutorial popup with Unit as its result type, marked as a target for centering and
 * orientation-change behaviors. Its constructor only forwards the node, screen manager and page
 * factory to TutorialPopupBase.
 */
using Monosyne;
using Monosyne.Scene.V3;
using ZALVETIA.Common.Model.SceneBehaviors;
using Slots.Common.Screen;
using Slots.Common.Scene;

namespace ZALVETIA.Common.UI.UserInterface.Popups {
    public class TutorialPopupAspected<TPage, TPageFactory> :
        TutorialPopupBase<TPage, TPageFactory, Unit>,
        ISceneBehaviorTarget<CenterOnScreenBehavior>,
        ISceneBehaviorTarget<ChangeOrientationBehavior>
        where TPage : ScrollItemUiControl where TPageFactory : ITutorialPageFactory {
        protected TutorialPopupAspected(
            ContainerNode node,
            ScreenManager screenManager,
            TPageFactory pageFactory
        ) : base(node, screenManager, pageFactory) {
        }
    }
}
