using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Components;

namespace TelmeRia.Slot.Components
{
    /// <summary>
    /// Base of the slot components: keeps the machine environment it is given and does nothing in
    /// the other lifecycle steps, which subclasses override as they need.
    /// </summary>
    public class SlotComponent : ISlotComponent
    {
        protected MachineEnvironment MachineEnvironment { get; private set; }

        public virtual void SetGameEnvironment(MachineEnvironment environment)
        {
            MachineEnvironment = environment;
        }

        public virtual void OnGameSceneLoaded(GameComponent scene)
        {
        }

        public virtual void InitializeStateMachine()
        {
        }

        public virtual void Load(LoadContext context)
        {
        }

        public virtual void Unload(LoadContext context)
        {
        }

        public virtual void Initialize()
        {
        }

        public virtual void Deinitialize()
        {
        }

        public virtual void Subscribe()
        {
        }

        public virtual void Unsubscribe()
        {
        }

        public virtual void Dispose()
        {
        }
    }
}
