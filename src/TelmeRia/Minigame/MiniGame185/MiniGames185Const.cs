/*
 * Holds constants for minigame 185: 0 as MinorJackpotIndex, finish-popup state names, and title
 * states for major, minor, mega and default.
 */
namespace TelmeRia.Minigame.MiniGame185
{
    public class MiniGames185Const
    {
        public const int MinorJackpotIndex = 0;
        public const string DefaultFinishPopupState = "init";
        public const string FreeSpinFinishPopupState = "freespins";
        
        public const string TitleStateMajor = "major";
        public const string TitleStateMinor = "minor";
        public const string TitleStateMega = "mega";
        public const string TitleStateDefault = "default";
    }
}
