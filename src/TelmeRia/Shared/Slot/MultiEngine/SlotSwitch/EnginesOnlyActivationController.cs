/*
 * Activation controller for one slot mode that only toggles the Active flag of its reel engines,
 * with no scene work. The async methods do the same work synchronously, return a completed task
 * and ignore the token.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using Monosyne.Scene.Common;
using Slots.Common.Utils;

namespace TelmeRia.Shared.Slot.MultiEngine.SlotSwitch
{
    public class EnginesOnlyActivationController : ISlotActivationController
    {
        protected readonly IList<ReelEngine> ReelEngines;
        public int Mode { get; }

        /// <summary>
        /// True when at least one engine is active, and false for an empty list.
        /// </summary>
        public virtual bool IsActive => ReelEngines.Any(i => i.Active);

        public EnginesOnlyActivationController(int mode, IList<ReelEngine> reelEngines)
        {
            Mode = mode;
            // The list is kept as passed, so later changes to it affect which engines are toggled.
            ReelEngines = reelEngines;
        }

        public virtual void Activate()
        {
            ReelEngines.ForEach(i => i.Active = true);
        }

        public virtual void Deactivate()
        {
            ReelEngines.ForEach(i => i.Active = false);
        }

        public Task ActivateAsync(CancellationToken token)
        {
            Activate();
            return Task.CompletedTask;
        }

        public Task DeactivateAsync(CancellationToken token)
        {
            Deactivate();
            return Task.CompletedTask;
        }
    }
}
