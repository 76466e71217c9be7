/*
 * Wraps a scene button and its bitmap-text label as a service-popup item that outside code can
 * label, scale, disable and listen to. InitializeComponents looks up both nodes by id before
 * handing over to the base class. OnInitialize then subscribes to the button node, so it relies on
 * that lookup having already assigned _sceneButton.
 */
using System;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;


namespace ZALVETIA.Common.UI.UserInterface.Popups.Service
{
    [NotUniquePerMoment(20)]
    [SceneResource("Dev/Popups/Service/sceneButton.object")]
    public class ButtonItemServicePopupUiControl : ServicePopupUiControl
    {
        public static class States
        {
            public const string Up = "up";
            public const string Dis = "dis";
        }

        public event Action Clicked;

        protected ButtonNode _sceneButton;
        protected BitmapTextNode _btnName;

        public ButtonItemServicePopupUiControl(ContainerNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            // Clicks are re-raised through this control's own Clicked event, so listeners never
            // touch the inner node; with no listeners the null-conditional makes a click do
            // nothing.
            _sceneButton.Clicked += () => Clicked?.Invoke();
        }

        public void SetData(string name) 
        {
            _btnName.TextLineRenderer.Text = name;
        }

        public void ScaleButton(float scale) 
        {
            // Only horizontal scale changes, and on the whole scene object: 2 doubles the width of
            // button and label while height stays.
            _sceneObject.TransformModel.ScaleX = scale;
        }

        public void Disable()
        {
            _sceneButton.Disabled = true;
        }

        public void SceneButton_Up() 
        {
            // The literal matches States.Up and drives the button's state machine directly, unlike
            // Disable, which sets the node's Disabled flag.
            _sceneButton.StateMachine.SendEvent("up");
        }

        public void SceneButton_Dis() 
        {
            _sceneButton.StateMachine.SendEvent("dis");
        }

        protected override void InitializeComponents()
        {
            _sceneButton = _sceneObject.FindById<ButtonNode>("sceneButton");
            // The label is searched under the button node, not the scene root.
            _btnName = _sceneButton.FindById<BitmapTextNode>("BtnName");
            base.InitializeComponents();
        }
    }
}
