/*
 * Turns a copier type value into a concrete copier, passing in the requested from and to modes and
 * a slot configurator. The configurator comes from a delegate that is called on every
 * CreateReelCopier call, so each copier gets whatever instance the delegate returns at that
 * moment. The four icon configs go only to the four per-slot re-spins copiers, each receiving the
 * config with its slot number. The mode-to-mode copiers take no icon config. A type with no case
 * fails at once with an ArgumentException.
 */
using System;
using TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot1;
using TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot2;
using TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot3;
using TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot4;
using TelmeRia.Slot.Slot.Slot280.ReelCopier.BaseGameAndFreeSpins;
using TelmeRia.Slot.Slot.Slot280.ReelCopier.BaseGameAndGiantReelFreeSpins;
using TelmeRia.Slot.Slot.Slot280.ReelCopier.BaseGameAndReSpins;
using TelmeRia.Slot.Slot.Slot280.ReelCopier.FreeSpinsAndReSpins;
using TelmeRia.Slot.Slot.Slot280.ReelCopier.GiantReelFreeSpinsAndGiantReelReSpins;
using TelmeRia.Slot.Slot.Slot280.Slots.AllMine.ReSpins;
using TelmeRia.Slot.Slot.Slot280.Slots.PearlsFromTheDeep.ReSpins;
using TelmeRia.Slot.Slot.Slot280.Slots.VegasFireworks.ReSpins;
using TelmeRia.Slot.Slot.Slot280.Slots.WildHowl.ReSpins;
using TelmeRia.Slot.Slot.Slot280.SlotConfiguration;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;

namespace TelmeRia.Slot.Slot.Slot280.ReelCopier
{
    internal class Slot280ReelCopierFactory
    {
        /// <summary>
        /// Kept as a delegate rather than an instance; it is called once for each copier created.
        /// </summary>
        private readonly Func<Slot280SlotConfigurator> _slotConfiguratorFactory;
        private readonly ISlot280Slot1IconsConfig _slot1IconsConfig;
        private readonly ISlot280Slot2IconsConfig _slot2IconsConfig;
        private readonly ISlot280Slot3IconsConfig _slot3IconsConfig;
        private readonly ISlot280Slot4IconsConfig _slot4IconsConfig;


        public Slot280ReelCopierFactory(
            Func<Slot280SlotConfigurator> slotConfiguratorFactory,
            ISlot280Slot1IconsConfig slot1IconsConfig,
            ISlot280Slot2IconsConfig slot2IconsConfig,
            ISlot280Slot3IconsConfig slot3IconsConfig,
            ISlot280Slot4IconsConfig slot4IconsConfig)
        {
            _slotConfiguratorFactory = slotConfiguratorFactory;
            _slot1IconsConfig = slot1IconsConfig;
            _slot2IconsConfig = slot2IconsConfig;
            _slot3IconsConfig = slot3IconsConfig;
            _slot4IconsConfig = slot4IconsConfig;
        }

        public ISlot280ReelCopier CreateReelCopier(Slot280ReelCopierType copierType, Slot280GameMode fromMode,
            Slot280GameMode toMode)
        {
            // Called before the switch, so it runs even when the type is unknown and the method
            // then throws.
            var slotConfigurator = _slotConfiguratorFactory.Invoke();
            
            switch (copierType)
            {
                // The first eight cases create copiers that need only the two modes and the
                // configurator.
                case Slot280ReelCopierType.Slot280BaseGameToFreeSpinsReelCopier:
                    return new Slot280BaseGameToFreeSpinsReelCopier(fromMode, toMode, slotConfigurator);
                case Slot280ReelCopierType.Slot280FreeSpinsToBaseGameReelCopier:
                    return new Slot280FreeSpinsToBaseGameReelCopier(fromMode, toMode, slotConfigurator);
                case Slot280ReelCopierType.Slot280BaseGameToGiantReelFreeSpinsReelCopier:
                    return new Slot280BaseGameToGiantReelFreeSpinsReelCopier(fromMode, toMode, slotConfigurator);
                case Slot280ReelCopierType.Slot280GiantReelFreeSpinsToBaseGameReelCopier:
                    return new Slot280GiantReelFreeSpinsToBaseGameReelCopier(fromMode, toMode, slotConfigurator);
                case Slot280ReelCopierType.Slot280ReSpinsToBaseGameReelCopier:
                    return new Slot280ReSpinsToBaseGameReelCopier(fromMode, toMode, slotConfigurator);
                case Slot280ReelCopierType.Slot280ReSpinsToFreeSpinsReelCopier:
                    return new Slot280ReSpinsToFreeSpinsReelCopier(fromMode, toMode, slotConfigurator);
                case Slot280ReelCopierType.Slot280GiantReelFreeSpinsToGiantReelReSpinsReelCopier:
                    return new Slot280GiantReelFreeSpinsToGiantReelReSpinsReelCopier(fromMode, toMode, slotConfigurator);
                case Slot280ReelCopierType.Slot280GiantReelReSpinsToGiantReelFreeSpinsReelCopier:
                    return new Slot280GiantReelReSpinsToGiantReelFreeSpinsReelCopier(fromMode, toMode, slotConfigurator);
                // These four cases pass the icon config with the matching slot number, 1, 2, 3 and
                // then 4, in the order written.
                case Slot280ReelCopierType.Slot280WHReSpinsReelCopier:
                    return new Slot280WHReSpinsReelCopier(fromMode, toMode, slotConfigurator, _slot1IconsConfig);
                case Slot280ReelCopierType.Slot280PFTDReSpinsReelCopier:
                    return new Slot280PFTDReSpinsReelCopier(fromMode, toMode, slotConfigurator, _slot2IconsConfig);
                case Slot280ReelCopierType.Slot280AMReSpinsReelCopier:
                    return new Slot280AMReSpinsReelCopier(fromMode,toMode,slotConfigurator,_slot3IconsConfig);
                case Slot280ReelCopierType.Slot280VFReSpinsReelCopier:
                    return new Slot280VFReSpinsReelCopier(fromMode, toMode, slotConfigurator, _slot4IconsConfig);
                // Reached by any enum value without a case, including integers cast to the enum
                // that fall outside its defined values.
                default: throw new ArgumentException($"No reel copier for type {copierType}");
            }
        }
    }
}
