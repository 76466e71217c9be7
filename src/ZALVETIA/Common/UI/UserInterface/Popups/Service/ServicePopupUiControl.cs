/*
 * Base class for service popup rows that carry an on/off state and an untyped Value, raising
 * OptionStateChanged whenever that state actually changes; the slider-checkbox subclass mirrors
 * the state into a checkbox node in both directions.
 */
using System;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Popups.Service
{
    public abstract class ServicePopupUiControl : UiControl
    {
        private bool _isActive;

        public object Value { get; set; }

        public virtual bool IsActive
        {
            get => _isActive;
            set
            {
                // The event fires only on a real change, so setting true twice in a row raises it
                // once.
                if (value != _isActive)
                {
                    _isActive = value;
                    OptionStateChanged?.Invoke(_isActive);
                }
            }
        }

        public event Action<bool> OptionStateChanged;

        protected ServicePopupUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }
    }

    [NotUniquePerMoment(10)]
    [SceneResource("Dev/Popups/Service/sliderCheckbox.object")]
    public class SliderCheckBoxServicePopupUiControl : ServicePopupUiControl
    {
        public static class States
        {
            public const string Up = "up";
        }

        #region Scene nodes 

        protected Monosyne.Scene.V3.Widgets.CheckBoxNode _sliderCheckbox;
        
        protected Monosyne.Scene.V3.BitmapTextNode _btnName0;

        #endregion
        
        /// <summary>
        /// Only the setter is overridden; reads go to the base field. Checked is written before the
        /// base setter, so the checkbox already shows the new state when OptionStateChanged
        /// handlers run.
        /// </summary>
        public override bool IsActive
        {
            set
            {
                _sliderCheckbox.Checked = value;
                base.IsActive = value;
            }
        }

        public SliderCheckBoxServicePopupUiControl(AbstractNode root) : base(root)
        {
        }

        protected override void OnInitialize()
        {
            // A click copies the checkbox's own Checked into IsActive; the override writes the
            // same value back to the node, and the base raises the event only if the state
            // differed.
            _sliderCheckbox.Clicked += delegate { IsActive = _sliderCheckbox.Checked; };
        }

        public void SliderCheckbox_Up()
        {
            _sliderCheckbox.StateMachine.SendEvent(States.Up);
        }

        protected override void InitializeComponents()
        {
            _sliderCheckbox = _sceneObject.FindById<Monosyne.Scene.V3.Widgets.CheckBoxNode>("sliderCheckbox");
            _btnName0 = _sliderCheckbox.FindById<Monosyne.Scene.V3.BitmapTextNode>("BtnName0");
            
            base.InitializeComponents();
        }
    }
}
