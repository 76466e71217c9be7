namespace TelmeRia.Slot.Slot.Slot213
{
    /// <summary>
    /// Ids of the slot scene's nodes the slot 213 denomination component looks up; the same ids the
    /// other machines find these nodes by ("jackpot" as DefaultSlotIds.Jackpot, "btn_jackpot",
    /// "btn_upgrade" as DefaultSlotIds.ButtonUpgrade).
    /// </summary>
    public static class SlotNodeNames
    {
        public const string Jackpot = DefaultSlotIds.Jackpot;
        public const string JackpotButton = "btn_jackpot";
        public const string UpgradeButton = DefaultSlotIds.ButtonUpgrade;
    }
}
