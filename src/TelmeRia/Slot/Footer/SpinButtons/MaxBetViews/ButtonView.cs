/*
 * Wraps a footer ButtonNode. Init attaches either a plain click handler or press and long-press
 * handlers, and both overloads register the button for a game control. Enable sets touchability
 * and then posts an up or dis state-machine event; subclasses can override GetState to use other
 * state names.
 */
using System;
using System.Threading;
using TelmeRia.Shared.Slot.Footer;
using JetBrains.Annotations;
using Monosyne.Components;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Helpers;
using Slots.Common.Utils.Machines;

namespace TelmeRia.Slot.Footer.SpinButtons.MaxBetViews
{
    [UsedImplicitly]
    public class ButtonView : GameComponentView
    {
        private readonly ButtonNode _button;

        public ButtonView(ButtonNode button) : base(button)
        {
            _button = button;
        }

        public void Init(Action press, GameButton gameBtnId)
        {
            _button.Clicked += press;
            Shared.Utils.AddGameControlHandler(_button, gameBtnId);
        }

        public void Init(Action longPress, Action press, SynchronizationContext syncContext, IDisposableExt disposable, GameButton gameBtnId)
        {
            UtilsV3.AddBtnPressHandlers(_button, longPress, press);
            Shared.Utils.AddGameControlHandler(_button, gameBtnId);
        }

        protected virtual string GetState(bool isEnabled)
        {
            return isEnabled ? "up" : "dis";
        }

        public override void Enable(bool isEnabled)
        {
            // Touchability changes before the state event here, while MaxBetView uses the opposite
            // order.
            IsTouchable = isEnabled;
            PostEvent(GetState(isEnabled));
        }
    }
}
