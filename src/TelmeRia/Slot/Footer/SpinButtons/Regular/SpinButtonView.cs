/*
 * Wraps one spin button scene component and switches it between six visual states, taking the
 * state ids from a SpinButtonStateIds set. Presses and long presses on the component reach DoClick
 * and DoLongClick, which raise Click and LongClick for the owner to handle. Every state change
 * goes through ProcessButton, which sends a touch-cancel event, then sets touchability, then
 * applies the state id.
 */
using Monosyne.Events;
using Monosyne.Input;
using Monosyne.Scene.V2;
using Monosyne.Scene.V2.Widgets;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Helpers;
using Utils = TelmeRia.Shared.Utils;
using System;

namespace TelmeRia.Slot.Footer.SpinButtons.Regular
{
    public class SpinButtonView : IDisposableExt
    {
        /// <summary>
        /// Never null, since the constructor rejects null. It must be a Button or a ButtonNode, or
        /// ProcessButton throws on the first state change.
        /// </summary>
        protected readonly Monosyne.Components.GameComponent _button;
        protected SpinButtonStateIds StateIds;
        /// <summary>
        /// Set true by ToEnabledSkip and false by ToDisabledSkip; the other state methods leave it
        /// as it is.
        /// </summary>
        protected bool _isSkip;

        /// <summary>
        /// Each event starts with an empty handler, so DoClick, DoLongClick and DisposeInternal
        /// invoke them without a null check.
        /// </summary>
        public event Action Click = () => { };

        public event Action LongClick = () => { };

        public event Action Disposing = () => { };

        public bool IsDisposed { get; private set; }

        public SpinButtonView(
            Monosyne.Components.GameComponent button,
            SpinButtonStateIds stateIds = null)
        {
            if (button == (Monosyne.Components.GameComponent)null)
                throw new ArgumentNullException(nameof(button));
            this._button = button;
            // A null stateIds falls back to SpinButtonStateIds.Default.
            this.StateIds = stateIds ?? SpinButtonStateIds.Default;
            Utils.AddBtnPressHandlers(this._button, 1000, new Action(this.DoLongClick), new Action(this.DoClick), (IDisposableExt)this);
            Utils.AddGameControlHandler(this._button, GameButton.SpinStop);
        }

        public virtual void ToEnabledSpin()
        {
            this.ProcessButton(true, this.StateIds.EnabledSpin);
        }

        public virtual void ToDisabledSpin()
        {
            this.ProcessButton(false, this.StateIds.DiabledSpin);
        }

        public virtual void ToEnabledStop()
        {
            this.ProcessButton(true, this.StateIds.EnabledStop);
        }

        public virtual void ToEnabledSkip()
        {
            this._isSkip = true;
            this.ProcessButton(true, this.StateIds.EnabledSkip);
        }

        public virtual void ToDisabledSkip()
        {
            this._isSkip = false;
            this.ProcessButton(false, this.StateIds.DisabledSkip);
        }

        public virtual void ToDisabledStop()
        {
            this.ProcessButton(false, this.StateIds.DisabledStop);
        }

        private readonly Touch _emptyTouch = new Touch(TouchDeviceType.TDT_UNDEFINED, true, 0U, Monosyne.Point.Zero, 0L);

        /// <summary>
        /// The cancel event goes out before touchability and state change, so the button receives a
        /// touch cancellation before it switches. A V2 Button and a V3 ButtonNode are handled
        /// alike; any other type throws NotSupportedException before touchability or state change.
        /// </summary>
        protected void ProcessButton(bool acceptTouch, string stateId)
        {
            CancelTouchEvent e = new CancelTouchEvent(this._emptyTouch);

            Button button = this._button as Button;

            if (button != null)
            {
                button.SendEvent((Event)e);
            }
            else
            {
                ButtonNode buttonNode = this._button as ButtonNode;

                if (buttonNode != null)
                {
                    buttonNode.SendEvent((Event)e);
                }
                else
                {
                    throw new NotSupportedException("This type of button isn't supported: type = " + this._button.GetType()?.ToString());
                }
            }

            this._button.SetIsTouchable(acceptTouch);
            this._button.ToState(stateId, (string)null);
        }

        private void DisposeInternal()
        {
            // Disposing is raised before IsDisposed is set, so its handlers still read IsDisposed
            // as false.
            Action disposing = this.Disposing;
            if (disposing != null)
                disposing();
            this.IsDisposed = true;
            if (this._button == null)
                return;
            Utils.RemoveGameControlHandler(this._button);

        }

        public void Dispose()
        {
            this.DisposeInternal();
        }

        protected virtual void DoClick()
        {
            this.Click();
        }

        protected virtual void DoLongClick()
        {
            this.LongClick();
        }
    }
}
