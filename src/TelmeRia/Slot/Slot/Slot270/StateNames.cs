namespace TelmeRia.Slot.Slot.Slot270
{
    /// <summary>
    /// Names of Slot270's own states (Slot270GameStateMachineBehavior adds "StickIcons").
    /// </summary>
    public static class StateNames
    {
        public const string StickIconsState1 = "StickIcons";
    }
}
