using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.EnvironmentComponents
{
    /// <summary>
    /// A slot component that builds or reads a part of the machine environment. The slot calls
    /// ProcessEnvironment once every component has the environment, and OnSlotStarted when the
    /// slot has started; both do nothing unless overridden.
    /// </summary>
    public class EnvironmentComponent : SlotComponent
    {
        public virtual void ProcessEnvironment()
        {
        }

        public virtual void OnSlotStarted()
        {
        }
    }
}
