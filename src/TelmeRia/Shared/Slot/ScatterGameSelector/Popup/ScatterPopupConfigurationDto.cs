namespace TelmeRia.Shared.Slot.ScatterGameSelector.Popup
{
    /// <summary>
    /// How the scatter selector popup is built: its scene, and its choice buttons, found by the
    /// pattern with the index 0 to ButtonCount - 1; the total bet the choices are worth against.
    /// </summary>
    public class ScatterPopupConfigurationDto
    {
        public string ScenePath { get; set; } = "slot/popups/scatter/scene.object";

        public string ButtonNamePattern { get; set; } = "button_{0}";

        public int ButtonCount { get; set; } = 3;

        public long TotalBet { get; set; }
    }
}
