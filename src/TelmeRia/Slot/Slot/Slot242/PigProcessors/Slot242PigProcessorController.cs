using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Slot.Slot242.Sticky;
using TelmeRia.Slot.SlotCommon.Slot242;
using Monosyne.Actions.Interval;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot242.PigProcessors
{
    /// <summary>
    /// Knows slot 242's pig icons (the bank, copper and red pigs and their +spin kinds of the respins config) and
    /// hands each group of pigs that sticks to the processor of its kind.
    /// </summary>
    public class Slot242PigProcessorController
    {
        private readonly Slot242RespinsConfig _respinsConfig;
        private readonly ISlot242PigProcessor _bankPigProcessor;
        private readonly ISlot242PigProcessor _plusSpinPigProcessor;
        private readonly ISlot242PigProcessor _copperPigProcessor;
        private readonly ISlot242PigProcessor _redPigProcessor;

        /// <summary>
        /// Every pig icon id: bank, copper, copper +spin, red and red +spin pigs.
        /// </summary>
        public IList<int> AllPigs { get; }

        public Slot242PigProcessorController(Slot242Config slotConfig, IEventAggregator eventAggregator)
        {
            _respinsConfig = slotConfig.Respins;
            _bankPigProcessor = new Slot242BankPigProcessor(slotConfig, eventAggregator);
            _plusSpinPigProcessor = new Slot242PlusSpinPigProcessor(slotConfig, eventAggregator);
            _copperPigProcessor = new Slot242CopperPigProcessor(slotConfig, eventAggregator);
            _redPigProcessor = new Slot242RedPigProcessor(slotConfig, eventAggregator);
            AllPigs = PigConfigs.SelectMany(x => x.Item1.ToList()).ToList();
        }

        private IEnumerable<Tuple<Range, string>> PigConfigs => new[]
        {
            _respinsConfig.BankPigIcons, _respinsConfig.CopperPigIcons, _respinsConfig.CopperPlusSpinPigIcons,
            _respinsConfig.RedPigIcons, _respinsConfig.RedPigPlusSpinIcons
        };

        public bool IsPigIcon(int id) => AllPigs.Contains(id);

        public bool IsBankPigIcon(int id) => _respinsConfig.BankPigIcons.Item1.Contains(id);

        /// <summary>
        /// The +spin icon of the respin rows (not a pig): it gives the respins back.
        /// </summary>
        public bool IsPlusSpinIcon(int id) => _respinsConfig.PlusSpinIconId.Contains(id);

        /// <summary>
        /// The name the config gives the icon's pig kind ("bankPig", "copperPig", ...); the icon must be a pig.
        /// </summary>
        public string GetPigName(Slot242StickedIcon icon)
        {
            return PigConfigs.First(x => x.Item1.Contains(icon.Icon.DrawableIndex)).Item2;
        }

        public AbstractIntervalAction GetBankPigAnimation(ref List<Slot242StickedIcon> stickedIcons, List<Slot242StickedIcon> icons)
        {
            return _bankPigProcessor.GetPigAnimation(ref stickedIcons, icons);
        }

        public AbstractIntervalAction GetPlusSpinPigAnimation(ref List<Slot242StickedIcon> stickedIcons, List<Slot242StickedIcon> icons)
        {
            return _plusSpinPigProcessor.GetPigAnimation(ref stickedIcons, icons);
        }

        public AbstractIntervalAction GetCopperPigAnimation(ref List<Slot242StickedIcon> stickedIcons, List<Slot242StickedIcon> icons)
        {
            return _copperPigProcessor.GetPigAnimation(ref stickedIcons, icons);
        }

        public AbstractIntervalAction GetRedPigAnimation(ref List<Slot242StickedIcon> stickedIcons, List<Slot242StickedIcon> icons)
        {
            return _redPigProcessor.GetPigAnimation(ref stickedIcons, icons);
        }
    }
}
