/*
 * Turns one mode's reel engines and scene nodes on and off. Each change also posts an animation
 * state event to every scene node. Activation switches the engines on before the animation starts.
 * Deactivation waits for the animation and only then switches them off, so the engines run for the
 * whole transition.
 */
using System.Collections.Generic;

using TelmeRia.Core;
using TelmeRia.Slot.MultiEngine.SlotSwitch;

using Monosyne.Scene.V3;
using Monosyne.Ext;

using Slots.Common.Helpers;
using Slots.Common.Utils;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;

namespace TelmeRia.Slot.Slot.Slot280.SlotSwitcher
{
    internal class Slot280SlotActivationController : SlotActivationController
    {
        private readonly string AnimActiveState;
        private readonly string AnimInactiveState;

        public Slot280SlotActivationController(int mode, IReadOnlyList<AbstractNode> slotObjects, IReadOnlyList<ReelEngine> reelEngines, string activeState, string inactiveState, string animActiveState, string animInactiveState) : base(mode, slotObjects, reelEngines, activeState, inactiveState)
        {
            AnimActiveState = animActiveState;
            AnimInactiveState = animInactiveState;
        }

        /// <summary>
        /// All nodes get their event at once, and the returned task ends when every post ends or
        /// when the token is cancelled.
        /// </summary>
        private Task ActivateStateAsync(bool isActive, CancellationToken token) => TaskHelpers.WithCancellation(Task.WhenAll(SlotObjects.Select(x => x.PostStateMachineEventAsync(isActive ? this.AnimActiveState : this.AnimInactiveState, token))), token);

        public override Task ActivateAsync(CancellationToken token)
        {
            ReelEngines.ForEach(x => x.Active = true);
            return ActivateStateAsync(true, token);
        }

        public override async Task DeactivateAsync(CancellationToken token)
        {
            await ActivateStateAsync(false, token);
            // If the awaited animation throws, this line is skipped and the engines stay active.
            ReelEngines.ForEach(x => x.Active = false);
        }
    }
}
