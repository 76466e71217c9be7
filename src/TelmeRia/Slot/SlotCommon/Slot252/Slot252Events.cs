namespace TelmeRia.Slot.SlotCommon.Slot252
{
    /// <summary>
    /// Messages of slot 252.
    /// </summary>
    public static class Slot252Events
    {
        /// <summary>
        /// The respins' win shown is to be set to what the server counted.
        /// </summary>
        public class UpdateRespinWinFromServer
        {
        }

        /// <summary>
        /// The free spins' win shown is to be set to what the server counted.
        /// </summary>
        public class UpdateFreeSpinWinFromServer
        {
        }
    }
}
