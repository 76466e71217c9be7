/*
 * Empty nested classes whose only content is their type, naming a canceled bonus and a selected
 * bet feature.
 */
namespace TelmeRia.Slot.Slot.Slot221
{
    public class Slot221Events
    {
        public class BonusCanceled
        {
        }
        
        public class BetFeatureSelected
        {
        }
    }
}
