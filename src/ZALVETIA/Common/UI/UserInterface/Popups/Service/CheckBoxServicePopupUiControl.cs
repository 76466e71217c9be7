/*
 * Binds a scene checkbox to the base control's IsActive state and forwards clicks as a Clicked
 * event. Setting IsActive from code ticks or clears the checkbox before the base stores the value.
 * A user click goes the other way: the checkbox's new Checked value is written back through
 * IsActive, then listeners are told. InitializeComponents must assign the checkbox before
 * OnInitialize subscribes to it.
 */
using System;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;


namespace ZALVETIA.Common.UI.UserInterface.Popups.Service
{
    [NotUniquePerMoment(15)]
    [SceneResource("Dev/Popups/Service/sceneCheckbox.object")]
    public class CheckBoxServicePopupUiControl : ServicePopupUiControl
    {
        public static class States
        {
            public const string Up = "up";
        }

        public event Action Clicked;

        protected CheckBoxNode _sceneCheckbox;
        protected BitmapTextNode _btnName;

        /// <summary>
        /// Only the setter is overridden, so reads of IsActive still come from the base getter.
        /// </summary>
        public override bool IsActive
        {
            set
            {
                _sceneCheckbox.Checked = value;
                base.IsActive = value;
            }
        }

        public CheckBoxServicePopupUiControl(ContainerNode root) : base(root)
        {

        }

        protected override void OnInitialize()
        {
            // Base setup runs before this subscription is added.
            base.OnInitialize();

            _sceneCheckbox.Clicked += () =>
            {
                // Going through the IsActive setter writes Checked back unchanged but also updates
                // the base state, so listeners already see the new value.
                IsActive = _sceneCheckbox.Checked;
                Clicked?.Invoke();
            };
        }

        public void SetTitle(string title)
        {
            _btnName.TextRenderer.Text = title;
        }

        public void SceneCheckbox_Up()
        {
            _sceneCheckbox.StateMachine.SendEvent("up");
        }

        protected override void InitializeComponents()
        {
            _sceneCheckbox = _sceneObject.FindById<CheckBoxNode>("sceneCheckbox");
            // The label is looked up under the checkbox node, not the scene root.
            _btnName = _sceneCheckbox.FindById<BitmapTextNode>("BtnName");
            base.InitializeComponents();
        }
    }
}
