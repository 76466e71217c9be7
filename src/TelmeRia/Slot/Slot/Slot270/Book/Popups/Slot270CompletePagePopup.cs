/*
 * Shows a popup for a completed book page, loaded from the scene resource named in the attribute.
 * After the base class builds the scene, it locates the "pages" node and the start button. Init
 * then picks which page is displayed and which state the whole scene enters. Pressing start closes
 * the popup with an empty result.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot270.Book.Popups
{
    [SlotResource("album/popups/unlock/scene.object")]
    public class Slot270CompletePagePopup : PopupV3Layout<Unit>
    {
        private AbstractNode _pagesObjectList;
        private AbstractButtonNode _startButton;
        
        public Slot270CompletePagePopup(ContainerNode node) : base(node)
        {
            
        }
        
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            
            _pagesObjectList = _sceneObject.FindById<AbstractNode>("pages");
            _startButton = _sceneObject.FindById<AbstractButtonNode>("start_button");
        }

        /// <summary>
        /// The pages show the completed page; the start button closes the popup.
        /// </summary>
        public void Init(string state, string pageId)
        {
            // Each Init call adds another close handler, so Init is meant to run once per popup
            // instance.
            _startButton.Clicked += () => Close(Unit.Nothing);
            // The page id is posted as a state machine event, so it must match an event name
            // defined on the "pages" node.
            _pagesObjectList.PostStateMachineEvent(pageId);
            _sceneObject.PostStateMachineEvent(state);
        }
    }
}
