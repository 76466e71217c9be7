/*
 * Settings for a game that switches between a regular engine and respin engines. On top of the
 * base jackpot settings it holds regular and respins sections and reuses the chest and key
 * indicator configs of the Slot237 namespace. Load reads the base first and then replaces each
 * section from its own key. The default icon ids across both sections are arranged so no feature
 * reuses another's id.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using TelmeRia.Slot.SlotCommon.Slot237;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.SlotCommon.Slot242
{
    public class Slot242Config : Slot125JackpotConfig
    {
        public Slot242RegularConfig Regular { get; private set; } = new Slot242RegularConfig();
        
        public Slot242RespinsConfig Respins { get; private set; } = new Slot242RespinsConfig();

        /// <summary>
        /// Reuses the Slot237 chest and key indicator types, read from the same "chest" and
        /// "keyIndicator" keys.
        /// </summary>
        public ISlot237ChestConfig Chest { get; private set; } = new Slot237ChestConfig();

        public ISlot237KeyIndicatorConfig KeyIndicator { get; private set; } = new Slot237KeyIndicatorConfig();
        
        public override void Load(JObject json)
        {
            base.Load(json);

            Regular = json.ReadObject("regular", () => new Slot242RegularConfig());
            Respins = json.ReadObject("respins", () => new Slot242RespinsConfig());
            Chest = json.ReadObject("chest", () => new Slot237ChestConfig());
            KeyIndicator = json.ReadObject("keyIndicator", () => new Slot237KeyIndicatorConfig());
        }
    }

    /// <summary>
    /// Regular game defaults: engine index 0, 5 reels by 3 lines, regular icons 3 to 13, and pig,
    /// wild and trigger icon ids kept outside that span.
    /// </summary>
    public class Slot242RegularConfig
    {
        public int RegularEngineIndex { get; set; } = 0;

        public int ReelCount { get; set; } = 5;

        public int LineCount { get; set; } = 3;

        public int RegularIconsStartId { get; set; } = 3;

        public int RegularIconsEndId { get; set; } = 13;

        /// <summary>
        /// Built from a Range with bounds 33 and 42. The respins BankPigIcons tuple uses the same
        /// bounds, so the two must change together.
        /// </summary>
        public IList<int> BankPigIcons { get; set; } = new Range(33, 42).ToList();
        
        public int FakeBankPigIconId { get; set; } = 29;

        public int FakeWildIconId { get; set; } = 2;

        public int IconIdWithRespinTriggerCount { get; set; } = 46;

        public int GoodFortuneProbability { get; set; } = 50;

        public int GoodFortuneMinimalWinMultiplier { get; set; } = 8;

        public int JackpotTooltipAutoHideTime { get; set; } = 5000;

        /// <summary>
        /// Jackpot ids 8 to 12; the respins super jackpot id 13 follows them.
        /// </summary>
        public IList<int> JackpotProgressiveIds { get; set; } = new List<int> { 8, 9, 10, 11, 12 };
    }

    /// <summary>
    /// Respins settings for the slot switcher. The default modes are regular 0, respin 1 and free
    /// spin -1, and the respin engines 1 to 3 are apart from regular engine 0. It also holds
    /// delays, popup scene paths and pig icon groups.
    /// </summary>
    public class Slot242RespinsConfig : ISlotSwitcherConfig
    {
        public int RegularSlotMode { get; set; } = 0;
        
        public int EmptyIconId { get; set; } = 43;
        
        public IList<int> RespinEngineIndexes { get; set; } = new List<int> { 1, 2, 3 };
        
        public int FreeSpinsStartDelay { get; set; } = 700;
        
        public int RespinCounterUpdateDelay { get; set; } = 1500;
        
        public int FreeSpinSlotMode { get; set; } = -1;
        
        public int RespinSlotMode { get; set; } = 1;

        public int DelayBeforeRespinsStart { get; set; } = 1000;

        public int DelayBeforeRespinsEnd { get; set; } = 1000;

        public int DelayBeforeSubstitute { get; set; } = 600;

        /// <summary>
        /// A list with a single default id, 32.
        /// </summary>
        public IList<int> PlusSpinIconId { get; set; } = new List<int> { 32 };

        public IList<int> SuperJackpotProgressiveId { get; set; } = new List<int> { 13 };

        /// <summary>
        /// Each pig group pairs a Range of icon ids with a name string. The copper and red groups
        /// have equal bounds, and the defaults keep all groups apart from each other and from empty
        /// icon 43: copper 30, red 31, bank 33 to 42, copper plus spin 44, red plus spin 45.
        /// </summary>
        public Tuple<Range, string> BankPigIcons { get; set; } = new Tuple<Range, string>(new Range(33, 42), "bankPig");
        
        public Tuple<Range, string> CopperPigIcons { get; set; } = new Tuple<Range, string>(new Range(30, 30), "copperPig"); 
        
        public Tuple<Range, string> CopperPlusSpinPigIcons { get; set; } = new Tuple<Range, string>(new Range(44, 44), "copperPigPlusSpin");
        
        public Tuple<Range, string> RedPigIcons { get; set; } = new Tuple<Range, string>(new Range(31, 31), "redPig"); 
        
        public Tuple<Range, string> RedPigPlusSpinIcons { get; set; } = new Tuple<Range, string>(new Range(45, 45), "redPigPlusSpin"); 
        
        public string RespinsEndPopupPath { get; set; } = "slot/popups/endrespins/scene.object";
        
        public string SuperJackpotWinPopupPath { get; set; } = "slot/popups/jackpot/scene.object";
        
        public int DelayAfterJackpotWin { get; set; } = 2000;
    }
}
