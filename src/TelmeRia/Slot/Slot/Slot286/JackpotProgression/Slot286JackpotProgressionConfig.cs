/*
 * Default settings for the jackpot progression: scene node ids, the icon id shift, animation
 * timings and the grouping of progression icons into jackpot groups. The progression classes read
 * it, so group sizes, icon ranges and the shift must stay consistent with each other.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot286.JackpotProgression
{
    public class Slot286JackpotProgressionConfig
    {
        public string JackpotProgressionItemsHolder { get; set; } = "letters";
        /// <summary>
        /// Formatted with a letter index, e.g. index 4 gives "letter_4".
        /// </summary>
        public string JackpotProgressionItem { get; set; } = "letter_{0}";
        /// <summary>
        /// Subtracted from an icon id to get its letter index: icon 23 maps to letter 0 and icon 41
        /// to letter 18, matching the 19 letters from group sizes 4, 5, 5 and 5.
        /// </summary>
        public int JackpotProgressionShift { get; set; } = 23;
        public int GoldIcon { get; set; } = 18;
        public int EmptyFrameIcon { get; set; } = 46;
        public float JackpotProgressionScale { get; set; } = 0.4f;
        /// <summary>
        /// Used as both the scale duration and the move duration of the fly.
        /// </summary>
        public int JackpotProgressionFlyDelay { get; set; } = 500;
        public int JackpotSetJackpotDelay { get; set; } = 1800;
        public int JackpotTransformationDelay { get; set; } = 2000;

        /// <summary>
        /// Available progression
        /// key - groupID
        /// value - size of group
        /// </summary>
        public IDictionary<int, int> JackpotProgressions { get; set; } = new Dictionary<int, int>()
        {
            { 0, 4 },
            { 1, 5 },
            { 2, 5 },
            { 3, 5 },
        };

        /// <summary>
        /// Available icons
        /// key - groupID
        /// value - available icons
        /// </summary>
        public IDictionary<int, IList<int>> FreeSpinsJackpots { get; set; } = new Dictionary<int, IList<int>>
        {
            { 0, new List<int>
            {
                23, 24, 25, 26
            }},
            { 1, new List<int>
            {
                27, 28, 29, 30, 31
            }},
            { 2, new List<int>
            {
                32, 33, 34, 35, 36
            }},
            { 3, new List<int>
            {
                37, 38, 39, 40, 41
            }},
        };
    }
}
