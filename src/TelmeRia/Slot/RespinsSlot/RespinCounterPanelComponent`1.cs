using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using TelmeRia.Shared.Slot.Components.LockItLink.Events;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.RespinsSlot
{
    /// <summary>
    /// The respin counter panel of the slot scene: the panel and its counter text are found by the names
    /// of the convention; showing and hiding post the convention's states to the panel, and the counter
    /// text shows the respins left. A Lock It Link round shows the panel with its respins and hides it at
    /// its end (for a subclass that listens for those messages).
    /// </summary>
    public class RespinCounterPanelComponent<TNameConvention> : SlotComponent, IRespinCounterPanel
        where TNameConvention : IRespinCounterNameConvention
    {
        protected TNameConvention NameConvention { get; }

        protected AbstractNode Panel { get; private set; }

        protected AbstractNode CounterText { get; private set; }

        public int RespinCount { get; private set; }

        public RespinCounterPanelComponent(TNameConvention nameConvention)
        {
            NameConvention = nameConvention;
        }

        public override void Initialize()
        {
            base.Initialize();
            Panel = MachineEnvironment.SlotScene.FindById<AbstractNode>(NameConvention.PanelName);
            CounterText = Panel?.FindById<AbstractNode>(NameConvention.CounterTextName);
        }

        public virtual void Show()
        {
            Panel?.PostStateMachineEvent(NameConvention.PanelShowState);
        }

        public virtual void Show(int respinCount)
        {
            ManualUpdate(respinCount);
            Show();
        }

        public virtual void ManualUpdate(int respinCount)
        {
            RespinCount = respinCount;
            if (CounterText != null)
                TextHelpers.ChangeText(CounterText, respinCount.ToString());
        }

        public virtual void Decrement()
        {
            ManualUpdate(RespinCount - 1);
        }

        public virtual void Hide()
        {
            Panel?.PostStateMachineEvent(NameConvention.PanelHideState);
        }

        public virtual AbstractIntervalAction GetShowAction()
        {
            return Panel?.PostStateMachineEventAndWait(NameConvention.PanelShowState) ?? new EmptyIntervalAction(0f);
        }

        public virtual AbstractIntervalAction GetShowAction(int respinCount)
        {
            return new SequenceInterval(GetManualUpdateAction(respinCount), GetShowAction());
        }

        public virtual AbstractIntervalAction GetManualUpdateAction(int respinCount)
        {
            return new FuncIntervalAction(() => ManualUpdate(respinCount));
        }

        public virtual AbstractIntervalAction GetDecrementAction()
        {
            return new FuncIntervalAction(Decrement);
        }

        public virtual AbstractIntervalAction GetHideAction()
        {
            return Panel?.PostStateMachineEventAndWait(NameConvention.PanelHideState) ?? new EmptyIntervalAction(0f);
        }

        public virtual void Handle(LockItLinkEvents.Start message)
        {
            Show(message.ReSpinsAmount);
        }

        public virtual void Handle(LockItLinkEvents.End message)
        {
            Hide();
        }
    }
}
