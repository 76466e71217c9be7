namespace TelmeRia.Slot.Slot.Slot270.Conditions
{
    /// <summary>
    /// Names of slot 270's conditions that the games built on it register under the same strings.
    /// </summary>
    public static class Slot270ConditionConstants
    {
        public const string IsSuperFreeSpins = nameof(IsSuperFreeSpins);
        public const string ReplaceFreeSpinsWilds = nameof(ReplaceFreeSpinsWilds);
    }
}
