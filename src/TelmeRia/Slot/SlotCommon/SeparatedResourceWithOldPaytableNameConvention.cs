namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// Separated popups, but the paytable still at its old place, "slot/paytable/scene.object".
    /// </summary>
    public class SeparatedResourceWithOldPaytableNameConvention : SeparatedResourceNameConvention
    {
        public override string PaytableSceneName => "slot/paytable/scene.object";
    }
}
