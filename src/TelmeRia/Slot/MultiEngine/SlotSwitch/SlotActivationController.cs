using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.MultiEngine.SlotSwitch
{
    /// <summary>
    /// Switches a mode's slot objects to their active or inactive state and turns its reel engines on or off.
    /// </summary>
    public class SlotActivationController : ISlotActivationController
    {
        protected readonly IReadOnlyList<AbstractNode> SlotObjects;
        protected readonly IReadOnlyList<ReelEngine> ReelEngines;
        protected readonly string ActiveState;
        protected readonly string InactiveState;

        public int Mode { get; }

        /// <summary>
        /// The mode counts as active while any of its engines is active.
        /// </summary>
        public virtual bool IsActive => ReelEngines.Any(i => i.Active);

        /// <summary>
        /// The slot objects show in "show" and hide in "default", the states Slot286's switcher names.
        /// </summary>
        public SlotActivationController(int mode, IReadOnlyList<AbstractNode> slotObjects, IReadOnlyList<ReelEngine> reelEngines)
            : this(mode, slotObjects, reelEngines, "show", "default")
        {
        }

        public SlotActivationController(int mode, IReadOnlyList<AbstractNode> slotObjects, IReadOnlyList<ReelEngine> reelEngines, string activeState, string inactiveState)
        {
            Mode = mode;
            SlotObjects = slotObjects;
            ReelEngines = reelEngines;
            ActiveState = activeState;
            InactiveState = inactiveState;
        }

        public virtual void Activate()
        {
            SetState(ActiveState, true);
        }

        public virtual void Deactivate()
        {
            SetState(InactiveState, false);
        }

        /// <summary>
        /// The engines are turned on first; the task ends when every slot object has reached the active state.
        /// </summary>
        public virtual Task ActivateAsync(CancellationToken token)
        {
            SetEnginesActive(true);
            return PostStateAsync(ActiveState, token);
        }

        /// <summary>
        /// The engines are turned off only after every slot object has reached the inactive state.
        /// </summary>
        public virtual async Task DeactivateAsync(CancellationToken token)
        {
            await PostStateAsync(InactiveState, token);
            SetEnginesActive(false);
        }

        private void SetState(string state, bool enginesActive)
        {
            foreach (var slotObject in SlotObjects)
            {
                slotObject.PostStateMachineEvent(state);
            }

            SetEnginesActive(enginesActive);
        }

        private void SetEnginesActive(bool active)
        {
            foreach (var reelEngine in ReelEngines)
            {
                reelEngine.Active = active;
            }
        }

        private Task PostStateAsync(string state, CancellationToken token)
        {
            return Task.WhenAll(SlotObjects.Select(x => x.PostStateMachineEventAsync(state, token)));
        }
    }
}
