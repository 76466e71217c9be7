/*
 * Extends the shared coins popup with a back button whose click is re-raised as BackButtonClicked.
 * It also exposes the coins node, the hide animation and that animation's duration, so a caller
 * can fly the coins away while the popup hides.
 */
using System;
using Monosyne.Scene.V3;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Utils.AnimatePropertyActions;
using Slot134CoinsPopup = TelmeRia.Slot.Slot.Slot134.Scatter.Slot134CoinsPopup;

namespace TelmeRia.Slot.Slot.Slot177.Scatter
{
    internal class Slot177CoinsPopup : Slot134CoinsPopup
    {
        public event Action BackButtonClicked;

        private ButtonNode _backButton;
        
        /// <summary>
        /// Parent of the pay text field, so moving this node carries the text and its sibling nodes
        /// together.
        /// </summary>
        public AbstractNode CoinsObject => ScatterPayTextField.Parent;
        
        public Slot177CoinsPopup(ContainerNode node) : base(node)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            
            _backButton = _sceneObject.FindById<ButtonNode>("back_button");
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            
            // Reads _backButton, which InitializeComponents sets, so InitializeComponents must run
            // before this.
            _backButton.Clicked += () => BackButtonClicked?.Invoke();
        }

        public int GetHideDuration()
        {
            // Length of the ScatterPay "hide" state, with any fraction dropped by the int cast.
            return (int)ScatterPay.FindStateDuration("hide");
        }
        
        public AbstractIntervalAction GetHideAction()
        {
            return ScatterPay.GetAnimation("hide");
        }
    }
}
