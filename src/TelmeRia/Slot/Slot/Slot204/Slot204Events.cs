/*
 * Declares Slot204 event messages; BaseRespinStarted carries no data.
 */
namespace TelmeRia.Slot.Slot.Slot204
{
    public class Slot204Events
    {
        public class BaseRespinStarted
        {
        }
    }
}
