/*
 * Declares the board transition popup as a PopupV3Layout that takes no data (Unit) and is bound to
 * its scene resource. It locates the popup root, the logo holder and the default logo inside it.
 */
using Monosyne.Components;
using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common.Scene.Resources;
using Monosyne;

namespace ZALVETIA.Common.UI.UserInterface.ColumbusStrike
{
    [SceneResource("ColumbusStrike/BoardTransitionPopup/scene.object")]
    public class ColumbusStrikeTransitionPopupUiControl : PopupV3Layout<Unit>
    {
        protected ProjectionSizeNode _boardTransitionPopup;
        protected ControlNode _logoHolder;
        protected ControlNode _defaultLogo;

        public ColumbusStrikeTransitionPopupUiControl(ContainerNode node) : base(node)
        {
        }

        /// <summary>
        /// Each lookup searches inside the node found before it, and all of them run before the
        /// base initialization.
        /// </summary>
        protected override void InitializeComponents()
        {
            _boardTransitionPopup = _sceneObject.FindById<ProjectionSizeNode>("boardTransitionPopup");
            _logoHolder = _boardTransitionPopup.FindById<ControlNode>("logoHolder");
            _defaultLogo = _logoHolder.FindById<ControlNode>("defaultLogo");
            base.InitializeComponents();
        }
    }
}
