/*
 * Holds string constants used as ids for slot scene nodes, text fields, animations and sounds.
 * Every member is a const, so its value is compiled into each assembly that uses it, and changing
 * a value means rebuilding those callers too. Members ending in Pattern are composite format
 * strings with one {0} placeholder, so string.Format(ReelPattern, 2) yields "reel_2". The rest are
 * used as written.
 */
namespace TelmeRia
{
    public static class DefaultSlotIds
    {
        /// <summary>
        /// StepPattern and StepPatternStatic give different ids for the same index: 1 yields
        /// "step_1" and "step_1_static".
        /// </summary>
        public const string StepPattern = "step_{0}";

        public const string StepPatternStatic = "step_{0}_static";

        public const string ReelPattern = "reel_{0}";

        public const string ItemPattern = "item_{0}";

        public const string IconPattern = "icon_{0}";

        public const string CoinsPattern = "coins_{0}";

        public const string LockPattern = "lock_{0}";

        public const string FeaturePattern = "feature_{0}";

        public const string ReSpinPanel = "respin_panel";

        public const string ReSpinSlot = "respin_slot";

        public const string ReSpin = "respin";

        public const string WildReSpins = "wild_respins";

        public const string Wild = "wild";

        public const string Regular = "regular";

        public const string RegularSlot = "regular_slot";

        /// <summary>
        /// The value is the short "fs", while FreeSpinsSlot below is "free_spins_reels", so a
        /// prefix search for "fs" does not find that slot id.
        /// </summary>
        public const string FreeSpins = "fs";

        public const string FreeSpinsBackground = "fs_bg";

        public const string LuckyReel = "lucky_reel";

        public const string FreeSpinsSlot = "free_spins_reels";

        /// <summary>
        /// Not a format string: the "0" is part of the fixed value, so it is used as it stands.
        /// </summary>
        public const string MainSlot = "slot_0";

        public const string Background = "bg";

        public const string Blackout = "blackout";

        public const string CoinsTextField = "coins_txt";

        public const string CoinsRandomWildIconHolder = "coins_random_wild_icon_holder";

        /// <summary>
        /// The value is mixed-case "totalWin", while TotalWinTextField is all lower-case
        /// "totalwin_txt". Ordinal string comparison is case-sensitive, so the two spellings do not
        /// match each other.
        /// </summary>
        public const string TotalWin = "totalWin";

        public const string TotalWinTextField = "totalwin_txt";

        public const string Fly = "fly";
        /// <summary>
        /// Fly is the bare "fly". FlyPattern formatted with 3 gives "fly_3".
        /// </summary>
        public const string FlyPattern = "fly_{0}";

        public const string FlyHolder = "fly_holder";

        public const string FlyTarget = "fly_target";

        public const string ProgressBar = "progress";

        public const string ProgressBarHolder = "progress_bar";

        public const string ProgressTextField = "progress_txt";

        public const string ProgressAnimation = "progress_anim";

        public const string ProgressBarAnimation = "progress_bar_anim";

        public const string Jackpot = "jackpot";

        public const string JackpotPattern = "jackpot_{0}";

        /// <summary>
        /// Formatting with 2 gives "any_jackpot_2", which ends with "jackpot_2", the output of
        /// JackpotPattern for the same index. A suffix test for one therefore also matches the
        /// other.
        /// </summary>
        public const string AnyJackpotPattern = "any_jackpot_{0}";

        public const string TextField = "txt";

        public const string PointsTextField = "points_txt";

        public const string DigitalTextField = "digital_txt";

        public const string FsCounterTextField = "fs_counter_txt";

        public const string SymbolTextField = "symbol_txt";

        public const string ValueTextField = "txt_value";

        public const string SymbolHolder = "symbol_holder";

        public const string BonusHolder = "bonus_holder";

        public const string ReelHolder = "reel_holder";

        public const string WildHolder = "wild_holder";

        public const string Flower = "flower";

        public const string Dragon = "dragon";

        public const string Key = "key";

        public const string ProgressiveChest = "progressive_chest";

        public const string ChestPattern = "chest_{0}";

        public const string ChestUpgrade = "chest_upgrade";

        public const string ButtonUpgrade = "btn_upgrade";

        public const string TutorialArrow = "tutorial_arrow";

        public const string JackpotWinSound = "jackpot_win_sound";

        public const string WheelSpinSound = "wheel_spin_sound";

        public const string Up = "up";
        public const string Dis = "dis";
    }
}
