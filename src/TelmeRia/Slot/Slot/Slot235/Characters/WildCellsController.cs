/*
 * Plays wild animations on the scene nodes matching wild_{0} under wild_holder, one node per
 * replaceable icon, chosen by the icon's Position. The returned task completes when the first of
 * these animations finishes, not all of them.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.SlotCommon;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot235.Characters
{
    internal class WildCellsController
    {
        private readonly List<AbstractNode> _holders;

        public WildCellsController(GameComponent scene)
        {
            var holder = scene.FindById<AbstractNode>("wild_holder");
            _holders = holder.FindAllByPattern<AbstractNode>("wild_{0}");
        }

        public Task ShowAnimationsAsync(List<ReplaceableIcon> icons)
        {
            var tasks = new List<Task>();
            foreach (ReplaceableIcon icon in icons)
            {
                // Position indexes the holder list directly, so it must be below the number of
                // matched wild nodes.
                tasks.Add(_holders[icon.Position].PostStateMachineEventAsync("show"));
            }

            return Task.WhenAny(tasks);
        }
    }
}
