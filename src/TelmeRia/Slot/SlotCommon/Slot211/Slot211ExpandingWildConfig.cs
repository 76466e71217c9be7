/*
 * Expanding wild settings: a caveman icon id, the expanding icon ids, a delay after icons are
 * replaced, and a free-spins scatter icon id.
 */
namespace TelmeRia.Slot.SlotCommon.Slot211
{
    public class Slot211ExpandingWildConfig
    {
        public int CavemanIconId { get; set; } = 3;
        
        /// <summary>
        /// Eleven ids, 13 through 23.
        /// </summary>
        public int [] ExpandingIconsIds { get; set; } =
        {
            13, 14, 15,
            16, 17, 18,
            19, 20, 21,
            22, 23
        };
        
        public int DelayAfterIconReplace { get; set; } = 700;
        
        public int ScatterFSIconId { get; set; } = 25;
    }
}
