/*
 * A labelled text field, plus a wrapper that binds it to a CheatParam<string>. Edits arrive
 * through the edit node's TextChanged; the control forwards accepted text via ValueChanged, and
 * the wrapper stores it in the model's Data. In num mode, text that is neither empty nor parsable
 * as an int is rejected by restoring the last accepted text.
 */
using System;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using ZALVETIA.Common.UserInterface;
using Slots.Common.Models;

namespace ZALVETIA.Common.UI.UserInterface.Popups.Service
{
    /// <summary>
    /// This is textfield for strings. default string
    /// </summary>
    public class TextEditUiControlStringWrapper : ScrollItemUiControl, IDataView<CheatParam<string>>
    {
        private readonly TextEditUiControl _control;
        /// <summary>
        /// Starting with an empty model gives ValueChanged somewhere to write if text changes
        /// arrive before SetData.
        /// </summary>
        private CheatParam<string> _model = new CheatParam<string>("","");

        public TextEditUiControlStringWrapper(TextEditUiControl control) : base(control)
        {
            _control = control;
        }

        public void SetData(CheatParam<string> model)
        {
            // Stored before Text is set, so any change event raised by that assignment writes into
            // the new model.
            _model = model;
            _control.Name = model.Name;
            // String rows always turn numeric filtering off, because a control instance may be
            // reused after being in num mode; before the text, so the string is not reverted.
            _control.SetNumMode(false);
            _control.Text = model.Data;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            BoundingRect = _control.BoundingRect;
            _control.ValueChanged += ValueChanged;
        }

        private void ValueChanged(string value)
        {
            _model.Data = value;
        }
    }


    /// <summary>
    /// Simple textfield. Must be wrapped in <see cref="TextEditUiControlStringWrapper"/> or other
    /// to support data manipuletions. Also designed to support int values.
    /// </summary>
    [NotUniquePerMoment(15)]
    [SceneResource("Dev/Popups/Service/textField.object")]
    public class TextEditUiControl : UiControl
    {
        #region Scene nodes

        protected BitmapTextEditNode _counter;
        protected BitmapTextNode _textItem;

        #endregion
        public event Action<string> ValueChanged;

        private bool _numMode = false;
        /// <summary>
        /// Last text that passed the check; it is used to undo a rejected edit in num mode.
        /// </summary>
        private string _prevValue = "";

        public TextEditUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            
            _counter.TextLineRenderer.TextChanged +=
                x =>
                {
                    int res;
                    // Text is accepted when num mode is off, when it parses as an int, or when it
                    // is empty, so the field can be cleared. With num mode on, "42" is accepted
                    // and remembered, then "42x" fails the parse and the field is set back to
                    // "42"; a signed "-7" parses, a lone "-" does not.
                    if (!_numMode ||
                        int.TryParse(x, out res) || string.IsNullOrEmpty(x))
                    {
                        ValueChanged.Invoke(x);
                        _prevValue = x;
                    }
                    else
                    {
                        _counter.TextLineRenderer.Text = _prevValue;
                    }
                };
            
        }
        
        public string Name
        {
            set => _textItem.TextLineRenderer.Text = value;
        }

        public string Text
        {
            get => _counter.TextLineRenderer.Text;
            set => _counter.TextLineRenderer.Text = value;
        }

        public void SetNumMode(bool mode)
        {
            _numMode = mode;
        }
        

        protected override void InitializeComponents()
        {
            _counter = _sceneObject.FindById<BitmapTextEditNode>("Counter");
            _textItem = _sceneObject.FindById<BitmapTextNode>("TextItem");

            base.InitializeComponents();
        }
    }
}
