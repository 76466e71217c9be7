using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Actions
{
    /// <summary>
    /// An action that is made of other actions: each time it begins it asks Build for the action to
    /// run, so the built action reads the state of that moment, and it ends when that action ends.
    /// </summary>
    public abstract class BaseAction : MultipleFactoredLazyAction
    {
        protected BaseAction() : base(null)
        {
        }

        protected override AbstractIntervalAction CreateInner()
        {
            return Build();
        }

        protected abstract AbstractIntervalAction Build();
    }
}
