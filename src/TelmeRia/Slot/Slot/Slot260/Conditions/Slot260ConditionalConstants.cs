/*
 * Two condition keys whose strings come from nameof, following identifier renames.
 */
namespace TelmeRia.Slot.Slot.Slot260.Conditions
{
    public static class Slot260ConditionalConstants
    {
        public const string IsExplosion = nameof(IsExplosion);
        
        public const string IsWildsExist = nameof(IsWildsExist);
    }
}
