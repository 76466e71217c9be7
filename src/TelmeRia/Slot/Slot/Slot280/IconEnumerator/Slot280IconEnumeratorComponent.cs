/*
 * Supplies random icons for an engine's reels: it finds the configuration whose EngineIndexes
 * contains the engine, then returns a function that ignores its argument and picks a random id
 * from that engine's FakeInitialIconsIds.
 */
using System;
using System.Linq;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot280.SlotConfiguration;
using TelmeRia.Slot.Slot.Slot280.SlotConfiguration.Configurations;
using Monosyne.Ext.Utils;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot280.IconEnumerator
{
    internal class Slot280IconEnumeratorComponent : MultiEngineIconEnumeratorComponent
    {
        private readonly Slot280SlotConfigurator _slotConfigurator;

        public Slot280IconEnumeratorComponent(Slot280SlotConfigurator slotConfigurator)
        {
            _slotConfigurator = slotConfigurator;
        }
        
        protected override Func<int, int> GetIconsRandomFunc(int index)
        {
            var configuration = _slotConfigurator.SlotConfigurations.First(x => x.EngineIndexes.Contains(index));
            // idx is the engine's position inside its configuration, used to pick the matching
            // IconsConfig entry; for example, EngineIndexes [3, 5] with index 5 gives idx 1.
            var idx = configuration.EngineIndexes.FirstIndexOf(x => x == index);
            return i => 
                configuration.IconsConfig[idx].FakeInitialIconsIds.RandomElement();
        }
    }
}
