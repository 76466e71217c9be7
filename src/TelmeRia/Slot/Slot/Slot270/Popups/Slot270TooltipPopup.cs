/*
 * Drives the tooltip popup scene: base setup caches the "pages" node, then Init posts the mode to
 * that node before posting the state to the whole scene.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot270.Popups
{
    [SlotResource("album/popups/tooltip/scene.object")]
    public class Slot270TooltipPopup : PopupV3Layout<Unit>
    {
        private AbstractNode _pagesObjectList;

        public Slot270TooltipPopup(ContainerNode node) : base(node)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // Init uses this node, so InitializeComponents must run before Init, or the field is
            // still null.
            _pagesObjectList = _sceneObject.FindById<AbstractNode>("pages");
        }

        /// <summary>
        /// The pages show the layout of the given mode; the popup plays the given state.
        /// </summary>
        public void Init(string state, string mode)
        {
            _pagesObjectList.PostStateMachineEvent(mode);
            _sceneObject.PostStateMachineEvent(state);
        }
    }
}
