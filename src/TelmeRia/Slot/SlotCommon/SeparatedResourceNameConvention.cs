namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// Names of a machine whose popups stand apart from the slot scenes, each in its own folder under
    /// "slot/popups/" (the layout the V3 popups load from, as "slot/popups/scatter/scene.object").
    /// </summary>
    public class SeparatedResourceNameConvention : DefaultResourceNameConvention
    {
        public override string ScatterSceneName => "slot/popups/scatter/scene.object";

        public override string PaytableSceneName => "slot/popups/paytable/scene.object";
    }
}
