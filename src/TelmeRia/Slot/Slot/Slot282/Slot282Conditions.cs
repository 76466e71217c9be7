/*
 * Gives constant names to two of the condition keys registered by Slot282ConditionRegistrar.
 */
namespace TelmeRia.Slot.Slot.Slot282
{
  public class Slot282Conditions
  {
    public const string IsStackedIcons = "IsStackedIcons";
    public const string IsFreeSpinsStart = "IsFreeSpinsStart";
  }
}
