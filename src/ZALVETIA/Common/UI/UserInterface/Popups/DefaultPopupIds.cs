/*
 * Collects shared string identifiers for popup states, node names, buttons, texts and sounds.
 */
namespace ZALVETIA.Common.UI.UserInterface.Popups
{
    /// <summary>
    /// All members are const, so their values are copied into callers when those compile. A changed
    /// value reaches code in another assembly only after that assembly is rebuilt.
    /// </summary>
    public static class DefaultPopupIds
    {
        public const string Default = "default";
        public const string Static = "static";
        public const string Active = "active";
        public const string Inactive = "inactive";
        public const string Empty = "empty";
        public const string Start = "start";
        public const string Stop = "stop";
        public const string Play = "play";
        public const string Show = "show";
        public const string Anim = "anim";
        public const string Hide = "hide";
        public const string Dim = "dim";
        public const string Dimmed = "dimmed";
        public const string Win = "win";
        public const string Lose = "lose";
        /// <summary>
        /// Zero is the text "0", a string, not a number.
        /// </summary>
        public const string Zero = "0";
        public const string Page = "page";
        public const string Pages = "pages";
        /// <summary>
        /// Pattern constants are format strings with one placeholder. string.Format(PagePattern, 2)
        /// gives "page2", and PrizePattern with 3 gives "prize_3". PagePattern has no underscore,
        /// while the prize, title, skins, item and coins patterns do.
        /// </summary>
        public const string PagePattern = "page{0}";
        public const string Prize = "prize";
        public const string PrizePattern = "prize_{0}";
        public const string TitlePattern = "title_{0}";
        public const string Down = "down";
        public const string Press = "press";
        public const string Click = "click";
        public const string TextField = "text";
        /// <summary>
        /// FlySound, FlyHolder and FlyTarget extend the Fly id with underscore suffixes.
        /// </summary>
        public const string Fly = "fly";
        public const string FlySound = "fly_sound";
        public const string FlyHolder = "fly_holder";
        public const string FlyTarget = "fly_target";
        public const string On = "on";
        public const string Off = "off";
        /// <summary>
        /// These state ids differ from their names: EnableStateId is "up" and DisableStateId is
        /// "dis".
        /// </summary>
        public const string EnableStateId = "up";
        public const string DisableStateId = "dis";
        public const string FreeSpin = "freespin";
        public const string FreeSpins = "freespins";
        public const string FreeSpinsAdd = "freespins_add";
        public const string FreeSpinText = "freespin_text";
        /// <summary>
        /// FreeSpinsAnimation is "start_fs", not built from the freespin prefix its neighbours
        /// share.
        /// </summary>
        public const string FreeSpinsAnimation = "start_fs";
        public const string StartButton = "start_button";
        public const string SkipButton = "skip_button";
        public const string BackButton = "back_button";
        public const string NextButton = "next_button";
        public const string BackToGameButton = "backtogame_button";
        public const string CloseBookButton = "btn_close_book";
        public const string TotalWinObject = "total_win";
        public const string TotalWinText = "totalwin_text";
        public const string WinTextField = "win_text";
        public const string MultiplierText = "multiplier_text";
        public const string FormulaText = "formula_text";
        public const string ScatterPay = "scatter_pay";
        public const string ScatterPayTextField = "scatter_pay_txt";
        public const string Skins = "skins";
        public const string SkinsPattern = "skins_{0}";
        public const string Jackpot = "jackpot";
        public const string Item = "item";
        public const string ItemPattern = "item_{0}";
        public const string CoinsPattern = "coins_{0}";
        public const string BgSounds = "bg_sounds";
        public const string NoGemsPopup = "no_gems_popup";
        public const string TutorialArrow = "tutorial_arrow";
        public const string Wheel = "wheel";
        public const string Indicator = "indicator";
        public const string SectorAnimation = "sectror_anim";
        public const string LinesAround = "lines_around";
        /// <summary>
        /// Sound ids share no single pattern. ClickSound and WinSound end in "_sound", while
        /// BackgroundSound, StartButtonSound and RotatingWheelSound start with "sound_".
        /// </summary>
        public const string ClickSound = "click_sound";
        public const string WinSound = "win_sound";
        public const string BackgroundSound = "sound_background";
        public const string StartButtonSound = "sound_btn_start";
        public const string RotatingWheelSound = "sound_wheel_spin_full";
    }
}
