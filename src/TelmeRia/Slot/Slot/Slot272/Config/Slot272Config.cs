/*
 * Root configuration for this slot. It extends a jackpot config and adds sub-configs for regular
 * play, mega symbols, battles, anticipation, slot mode switching, smart fake reels and
 * leaderboards. Every sub-config starts as a built-in default object. Load first runs the base
 * loader, then replaces only Regular and Battle from the JSON. All other sub-configs keep their
 * code defaults.
 */
using TelmeRia.Shared.Slot.Anticipation.Calculator;
using TelmeRia.Shared.Slot.Anticipation.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Shared.Slot.LeaderBoard.Config;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot272.Config.Anticipation;
using TelmeRia.Slot.Slot.Slot272.Config.Battle;
using TelmeRia.Slot.Slot.Slot272.Config.LeaderBoard;
using TelmeRia.Slot.Slot.Slot272.Config.MegaSymbol;
using TelmeRia.Slot.Slot.Slot272.Config.Regular;
using TelmeRia.Slot.Slot.Slot272.Config.SmartFakeReels;
using TelmeRia.Slot.Slot.Slot272.Config.Switcher;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.Slot.Slot272.Config
{
    // ReSharper disable once InconsistentNaming
    internal class Slot272Config : Slot125JackpotConfig
    {
        public override void Load(JObject json)
        {
            base.Load(json);

            // ReadObject receives a factory that builds a fresh default regular config. The result
            // replaces whatever Regular held before.
            Regular = json.ReadObject("regular", () => new Slot272RegularConfig());
            // Battle is rebuilt from scratch on each Load, discarding any earlier instance. It
            // then loads from the whole root JSON object rather than from a named section.
            Battle = new Slot272BattleConfig();
            Battle.Load(json);
        }

        public ISlot272RegularConfig Regular { get; private set; } = new Slot272RegularConfig();
        public ISlot272MegaSymbolConfig MegaSymbol { get; private set; } = new Slot272MegaSymbolConfig();
        public ISlot272BattleConfig Battle { get; private set; } = new Slot272BattleConfig();
        public IAnticipationConfig Anticipation { get; private set; } = new Slot272AnticipationConfig();
        public AnticipationCalculatorConfig AnticipationCalculator { get; private set; } = new Slot272AnticipationCalculatorConfig();
        public ISlotSwitcherConfig Switcher { get; private set; } = new Slot272SwitcherConfig();
        public Slot272SmartFakeReelsConfig SmartFakeReels { get; private set; } = new Slot272SmartFakeReelsConfig();
        public ILeaderBoardConfig LeaderBoardConfig { get; private set; } = new Slot272LeaderBoardConfig();
        public ILeaderBoardUiConfig LeaderBoardUiConfig { get; private set; } = new Slot272LeaderBoardUiConfig();
        public Slot272LeaderBoardContestConfig LeaderBoardContestsConfig { get; private set; } = new Slot272LeaderBoardContestConfig();
    }
}
