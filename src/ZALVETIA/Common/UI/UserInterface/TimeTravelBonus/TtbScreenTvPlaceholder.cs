/*
 * Wraps the TV placeholder scene resource. InitializeComponents finds its "tvPlaceholder" node and
 * stores it, and the property exposes that node as a ContainerNode; the property returns null
 * until that method has run.
 */
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.TimeTravelBonus
{
    [SceneResource("TimeTravelBonus/TtbBonus/tvPlaceholder.object", SceneAspect.UI)]
    public class TtbScreenTvPlaceholder : UiControl
    {
        protected ControlNode _tvPlaceholder;
        public ContainerNode TvPlaceHolder { get { return _tvPlaceholder; } }

        public TtbScreenTvPlaceholder(AbstractNode root) : base(root)
        {
        }

        protected override void InitializeComponents()
        {
            _tvPlaceholder = _sceneObject.FindById<ControlNode>("tvPlaceholder");

            base.InitializeComponents();
        }
    }
}
