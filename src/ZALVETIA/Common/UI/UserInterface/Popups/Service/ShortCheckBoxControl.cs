/*
 * A checkbox with a text label, plus a wrapper that binds it to a CheatParam<bool>. SetData pushes
 * the model's name and value into the control, and each checkbox state change flows back through
 * ValueChanged into the model's Data. The control finds its nodes by id in InitializeComponents
 * and attaches its handler in OnInitialize.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using System;
using Slots.Common.Scene;
using ZALVETIA.Common.UserInterface;
using Slots.Common.Models;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Popups.Service
{
    /// <summary>
    /// Wraps <see cref="ShortCheckBoxControl"/> to bind a bool parameter.
    /// </summary>
    public class ShortCheckBoxControlUiControlWrapper : ScrollItemUiControl, IDataView<CheatParam<bool>>
    {
        private readonly ShortCheckBoxControl _control;
        private CheatParam<bool> _model;

        public ShortCheckBoxControlUiControlWrapper(ShortCheckBoxControl control) : base(control)
        {
            _control = control;
        }

        public void SetData(CheatParam<bool> model)
        {
            // The model is stored before the control's value is set, so any change event raised by
            // that assignment writes to the new model rather than the previous one.
            _model = model;
            _control.Name = model.Name;
            _control.Value = model.Data;
        }

        private void ValueChanged(bool val)
        {
            _model.Data = val;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The wrapper adopts the wrapped control's bounds, so its size matches the checkbox
            // row.
            BoundingRect = _control.BoundingRect;
            _control.ValueChanged += ValueChanged;
        }
    }

    /// <summary>
    /// Simple checkbox control with a text label
    /// </summary>
    [NotUniquePerMoment(15)]
    [SceneResource("Dev/Popups/Service/checkBoxShort.object")]
    public class ShortCheckBoxControl : UiControl
    {
        public static class States
        {
            public const string Up = "up";
        }

        public event Action<bool> ValueChanged;

        #region Scene nodes

        protected CheckBoxNode _checkBox;
        protected BitmapTextNode _textItem;

        #endregion

        public ShortCheckBoxControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The event argument is ignored; the current Checked value is read and forwarded
            // instead.
            _checkBox.StateChanged += x => ValueChanged?.Invoke(_checkBox.Checked);
        }

        public string Name
        {
            set => _textItem.TextLineRenderer.Text = value;
        }

        public bool Value
        {
            get => _checkBox.Checked;
            set => _checkBox.Checked = value;
        }


        public void CheckBox_Up()
        {
            _checkBox.StateMachine.SendEvent(States.Up);
        }

        protected override void InitializeComponents()
        {
            _checkBox = _sceneObject.FindById<CheckBoxNode>("CheckBox");
            _textItem = _sceneObject.FindById<BitmapTextNode>("TextItem");

            base.InitializeComponents();
        }
    }
}
