/*
 * Holds the slot configurations sorted by mode, in a list copied from the input so later changes
 * to it don't show here.
 */
using TelmeRia.Slot.Slot.Slot280.SlotConfiguration.Configurations;

using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot280.SlotConfiguration
{
    internal class Slot280SlotConfigurationProvider
    {
        public IReadOnlyList<ISlot280SlotConfiguration> Configurations { get; }

        public Slot280SlotConfigurationProvider(IList<ISlot280SlotConfiguration> configurations)
        {
            // OrderBy is a stable sort, so configurations that share a mode keep their input
            // order.
            Configurations = configurations.OrderBy(x => x.Mode).ToList();
        }
    }
}
