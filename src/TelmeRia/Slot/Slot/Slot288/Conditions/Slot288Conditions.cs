/*
 * Holds Slot288 condition names as string constants equal to their identifiers.
 */
namespace TelmeRia.Slot.Slot.Slot288.Conditions;

public static class Slot288Conditions
{
    public const string HasExpandedIcons = "HasExpandedIcons";
    public const string BeginFreeSpins = "BeginFreeSpins";
}
