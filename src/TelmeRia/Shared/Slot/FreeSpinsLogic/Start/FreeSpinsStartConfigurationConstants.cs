/*
 * Holds one key whose value, through nameof, is "FreeSpinsStartController".
 */
namespace TelmeRia.Shared.Slot.FreeSpinsLogic.Start
{
    public static class FreeSpinsStartConfigurationConstants
    {
        public const string FreeSpinsStartController = nameof(FreeSpinsStartController);
    }
}
