/*
 * Base for footer views over a GameComponent. Subclasses implement Enable and use the write-only
 * IsTouchable and PostEvent, which forward to the component's touchable flag and its state
 * machine.
 */
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Footer.SpinButtons.MaxBetViews
{
    public abstract class GameComponentView
    {
        private readonly GameComponent _component;

        protected virtual bool IsTouchable
        {
            set { _component.SetIsTouchable(value); }
        }

        protected GameComponentView(GameComponent component)
        {
            _component = component;
        }

        public abstract void Enable(bool isEnabled);

        protected virtual void PostEvent(string eventParam)
        {
            _component.PostStateMachineEvent(eventParam);
        }
    }
}
