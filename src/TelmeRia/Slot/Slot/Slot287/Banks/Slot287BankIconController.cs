/*
 * Classifies icon ids by the respin config's id ranges and forwards animation requests to four
 * processors, one per icon kind. Each processor is created by reflection with the config and the
 * event aggregator. Every processor type therefore needs a public constructor taking those two
 * arguments in that order. The animation methods pass the caller's sticked list by ref, so a list
 * a processor reassigns reaches the caller.
 */
using System;
using System.Linq;
using TelmeRia.Slot.Slot.Slot242.Sticky;
using TelmeRia.Slot.Slot.Slot287.Banks.Processors;
using TelmeRia.Slot.Slot.Slot287.Config;
using Monosyne.Actions.Interval;
using Slots.Common;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot287.Banks
{
    class Slot287BankIconController
    {
        private readonly Slot287Config _slotConfig;
        private readonly IEventAggregator _eventAggregator;
        private readonly ISlot287BankProcessor _bankIconProcessor;
        private readonly ISlot287BankProcessor _plusSpinProcessor;
        private readonly ISlot287BankProcessor _greenIconProcessor;
        private readonly ISlot287BankProcessor _blackIconProcessor;

        /// <summary>
        /// Each entry pairs a config id range with a name. Order matters, because GetPigName
        /// returns the name of the first matching range.
        /// </summary>
        private readonly List<Tuple<TelmeRia.Range, string>> _allPigs = new List<Tuple<TelmeRia.Range, string>>();

        public Slot287BankIconController(Slot287Config config, IEventAggregator eventAggregator)
        {
            _slotConfig = config;
            _eventAggregator = eventAggregator;

            _bankIconProcessor = CreateProcessor<Slot287BankIconProcessor>();
            _plusSpinProcessor = CreateProcessor<Slot287PlusSpinProcessor>();
            _greenIconProcessor = CreateProcessor<Slot287GreenIconProcessor>();
            _blackIconProcessor = CreateProcessor<Slot287BlackIconProcessor>();
            
            _allPigs.Add(config.Respins.GiantGreenEmeraldIcons);
            _allPigs.Add(config.Respins.GiantBlackEmeraldIcons);
            _allPigs.Add(config.Respins.GreenEmeraldIcons);
            _allPigs.Add(config.Respins.BlackEmeraldIcons);
            _allPigs.Add(config.Respins.GreenPlusIcons);
            _allPigs.Add(config.Respins.GreenPotIcons);
            _allPigs.Add(config.Respins.BlackPlusIcons);
            _allPigs.Add(config.Respins.BlackPotIcons);
        }

        /// <summary>
        /// Activator resolves the (config, aggregator) constructor at run time. A missing or
        /// mismatched constructor throws on construction of the controller instead of failing to
        /// compile.
        /// </summary>
        private ISlot287BankProcessor CreateProcessor<T>() where T : ISlot287BankProcessor
        {
            return Activator.CreateInstance(typeof(T), _slotConfig, _eventAggregator) as ISlot287BankProcessor;
        }

        public bool IsPigIcon(int iconId)
        {
            // Checks all eight ranges in _allPigs, including the plus and pot ranges.
            return _allPigs.Any(x => x.Item1.Contains(iconId));
        }

        /// <summary>
        /// Checks only the four emerald ranges, so plus and pot icons pass IsPigIcon but fail this
        /// check.
        /// </summary>
        public bool IsBankPigIcon(int iconId)
        {
            return _slotConfig.Respins.GreenEmeraldIcons.Item1.Contains(iconId)
                || _slotConfig.Respins.BlackEmeraldIcons.Item1.Contains(iconId)
                || _slotConfig.Respins.GiantGreenEmeraldIcons.Item1.Contains(iconId)
                || _slotConfig.Respins.GiantBlackEmeraldIcons.Item1.Contains(iconId);
        }

        public bool IsPlusSpinIcon(int iconId)
        {
            // Reads the separate PlusSpinIconId range, not the ranges held in _allPigs.
            return _slotConfig.Respins.PlusSpinIconId.Contains(iconId);
        }

        public string GetPigName(Slot242StickedIcon icon)
        {
            // First throws when DrawableIndex lies in no range, so call this only for icons that
            // pass IsPigIcon. If ranges overlap, the earlier entry in _allPigs decides the name.
            return _allPigs.First(x => x.Item1.Contains(icon.Icon.DrawableIndex)).Item2;
        }

        /// <summary>
        /// These four methods only delegate to the processors. GetCopperPigAnimation goes to the
        /// green processor and GetRedPigAnimation goes to the black one.
        /// </summary>
        public AbstractIntervalAction GetBankPigAnimation(
            ref List<Slot242StickedIcon> alreadyStickedIcons,
            List<Slot242StickedIcon> icons)
        {
            return _bankIconProcessor.GetBankIconAnimation(ref alreadyStickedIcons, icons);
        }
        
        public AbstractIntervalAction GetPlusSpinPigAnimation(
            ref List<Slot242StickedIcon> alreadyStickedIcons,
            List<Slot242StickedIcon> icons)
        {
            return _plusSpinProcessor.GetBankIconAnimation(ref alreadyStickedIcons, icons);
        }

        public AbstractIntervalAction GetCopperPigAnimation(ref List<Slot242StickedIcon> alreadyStickedIcons, List<Slot242StickedIcon> icons)
        {
            return _greenIconProcessor.GetBankIconAnimation(ref alreadyStickedIcons, icons);
        }

        public AbstractIntervalAction GetRedPigAnimation(ref List<Slot242StickedIcon> alreadyStickedIcons, List<Slot242StickedIcon> icons)
        {
            return _blackIconProcessor.GetBankIconAnimation(ref alreadyStickedIcons, icons);
        }
    }
}
