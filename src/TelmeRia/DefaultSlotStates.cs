/*
 * String keys for animation and visual states shared by slot components, followed by format
 * patterns that take an index through string.Format.
 */
namespace TelmeRia
{
    public class DefaultSlotStates
    {
        /// <summary>
        /// Because these are const, each value is compiled into the calling assembly, so changing a
        /// string requires rebuilding every assembly that uses it.
        /// </summary>
        public const string Default = "default";
        public const string Action = "action";
        public const string Show = "show";
        public const string Hide = "hide";
        public const string Idle = "idle";
        public const string Loop = "loop";
        public const string Cycle = "cycle";
        public const string Empty = "empty";
        public const string Anim = "anim";
        public const string Fly = "fly";
        public const string Dim = "dim";
        public const string Dis = "dis";
        public const string Enable = "enable";
        /// <summary>
        /// Pairs that differ only in form, such as Enable and Enabled, Disable and Disabled, Lock
        /// and Locked, Unlock and Unlocked, are distinct keys and cannot stand in for one another.
        /// </summary>
        public const string Enabled = "enabled";
        public const string Disable = "disable";
        public const string Disabled = "disabled";
        public const string Win = "win";
        public const string BigWin = "big_win";
        public const string MegaWin = "mega_win";
        public const string Lose = "lose";
        public const string Restore = "restore";
        public const string Recycle = "recycle";
        public const string Spend = "spend";
        public const string Off = "off";
        public const string On = "on";
        public const string Up = "up";
        public const string Down = "down";
        public const string Center = "center";
        public const string Right = "right";
        public const string Left = "left";
        public const string Lock = "lock";
        public const string Play = "play";
        public const string Stop = "stop";
        public const string Start = "start";
        public const string Static = "static";
        public const string Unlock = "unlock";
        public const string Active = "active";
        public const string Inactive = "inactive";
        public const string Appear = "appear";
        public const string Locked = "locked";
        public const string Dimmed = "dimmed";
        public const string Unlocked = "unlocked";
        public const string Completed = "completed";
        public const string Disappear = "disappear";
        public const string Landing = "landing";
        public const string Wild = "wild";
        /// <summary>
        /// The value is the short "fs", not the spelled-out word, so lookups must go through this
        /// constant.
        /// </summary>
        public const string FreeSpins = "fs";
        public const string Regular = "regular";
        public const string ReSpin = "respin";
        public const string Jackpot = "jackpot";
        public const string Transition = "transition";
        public const string Highlight = "highlight";
        public const string Background = "background";
        public const string Repeated = "repeated";
        public const string TransitionOut = "transition_out";
        public const string Anticipation = "anticipation";
        public const string First = "first";
        public const string Second = "second";
        public const string Selected = "selected";
        public const string Transform = "transform";
        public const string Update = "update";
        public const string Jump = "jump";
        public const string Blink = "blink";
        public const string Move = "move";
        /// <summary>
        /// State0 to State2 are fixed results of StatePattern; for a higher index the pattern gives
        /// the same form, e.g. 3 yields "state_3".
        /// </summary>
        public const string State0 = "state_0";
        public const string State1 = "state_1";
        public const string State2 = "state_2";

        /// <summary>
        /// Each pattern takes a single {0} argument, e.g. string.Format(WinPattern, 5) gives
        /// "win_5" and string.Format(BackgroundPattern, 2) gives "bg_2".
        /// </summary>
        public const string WinPattern = "win_{0}";
        public const string StatePattern = "state_{0}";
        public const string BackgroundPattern = "bg_{0}";
        public const string FlyPattern = "fly_{0}";
        /// <summary>
        /// No separator precedes the placeholder here, so index 1 gives "girl1", not "girl_1".
        /// </summary>
        public const string GirlPattern = "girl{0}";
        /// <summary>
        /// Example: index 3 gives "progressive_chest_3".
        /// </summary>
        public const string ProgressiveChestAnimationPattern = "progressive_chest_{0}";
    }
}
