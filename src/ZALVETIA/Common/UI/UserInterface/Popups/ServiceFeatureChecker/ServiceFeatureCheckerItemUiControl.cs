/*
 * A scroll list item that displays one service feature from a ServiceFeatureModel, as a numbered
 * label and a checkbox set to whether the feature is active. SetData only writes model values into
 * the nodes; nothing here reads the checkbox back.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using System;
using Slots.Common.Scene;
using Slots.Common.Models;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Popups.ServiceFeatureChecker
{
    [NotUniquePerMoment(200)]
    [SceneResource("Dev/Popups/Service/serverSelectionItem.object")]
    public class ServiceFeatureCheckerItemUiControl : ScrollItemUiControl, IDataView<ServiceFeatureModel>
    {
        public static class States
        {
            public const string Up = "up";
        }

        #region Scene nodes 

        protected CheckBoxNode _checkboxItem;

        protected BitmapTextNode _textItem;

        #endregion

        public ServiceFeatureCheckerItemUiControl(ContainerNode rootNode) : base(rootNode)
        {
        }

        public void SetData(ServiceFeatureModel model)
        {
            // The label is "Index - Name", so index 3 and name X give "3 - X"; when
            // IsChangedStatus is set, the server-state note is appended to that text.
            _textItem.TextRenderer.Text = $"{model.Index} - {model.Name}";
            if (model.IsChangedStatus)
            {
                _textItem.TextRenderer.Text += " (Different state on server)";
            }
            _checkboxItem.Checked = model.IsActive;
        }

        public void CheckboxItem_Up()
        {
            _checkboxItem.StateMachine.SendEvent(States.Up);
        }

        protected override void InitializeComponents()
        {
            _checkboxItem = _sceneObject.FindById<CheckBoxNode>("CheckboxItem");
            _textItem = _sceneObject.FindById<BitmapTextNode>("TextItem");

            base.InitializeComponents();
        }
    }
}
