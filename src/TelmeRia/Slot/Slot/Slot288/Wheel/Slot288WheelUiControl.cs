/*
 * Popup layout for the wheel scene. After base initialization it finds the cursor, wheel container
 * and sounds nodes by id, and wraps the cursor in a cursor controller. The wheel controller takes
 * WheelObject's transform for the spin and switches the cursor animation through
 * EnableCursorAsync.
 */
using System.Threading;
using ZALVETIA.Common.UI.UserInterface.Popups;
using TelmeRia.Shared.Slot.Wheel;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot288.Wheel
{
    [SlotResource("slot/popups/wheel/scene.object")]
    public class Slot288WheelUiControl : PopupV3Layout<Unit>
    {
        private ControlNode _sceneNode;
        private ControlNode _cursor;
        private ControlNode _cursorSound;
        public ContainerNode WheelObject { get; private set; }

        public WheelCursorControllerBase CursorController { get; private set; }

        public Slot288WheelUiControl(ContainerNode node) : base(node)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            
            _sceneNode = (ControlNode) _sceneObject;
            _cursor = _sceneObject.FindById<ControlNode>("cursor");
            WheelObject = _sceneObject.FindById<ContainerNode>("wheel");
            
            _cursorSound = _sceneObject.FindById<ControlNode>("sounds");

            CursorController = new WheelCursorControllerBase(_cursor);
        }

        /// <summary>
        /// Runs synchronously. It posts jp to the sounds node on both enable and disable, then anim
        /// or default to the cursor.
        /// </summary>
        public void EnableCursorAsync(bool enable, CancellationToken token)
        {
            _cursorSound.PostStateMachineEvent("jp");
            _cursor.PostStateMachineEvent(enable ? "anim" : "default");
        }
    }
}
