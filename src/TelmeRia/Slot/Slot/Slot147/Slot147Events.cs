/*
 * Groups two nested classes that carry no data, only their type.
 */
namespace TelmeRia.Slot.Slot.Slot147
{
    internal class Slot147Events
    {

        public class GoodFortuneStart
        {
        }
        
        public class GoodFortuneEnd
        {
        }
    }
}
