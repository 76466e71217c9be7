namespace TelmeRia.Slot.Components.RandomFeature.Panel
{
    /// <summary>
    /// The panel names of a machine that gives none of its own: Slot197's (Slot197FeaturePanelNameConvention),
    /// taken as the default; Slot205 names its own.
    /// </summary>
    internal class DefaultRandomFeaturePanelNameConvention : IRandomFeaturePanelNameConvention
    {
        public string CellNamePattern => "cell_{0}";

        public string ItemNamePattern => "prize_{0}";

        public string FeaturePanelName => "prize_panel";

        public string StartPointName => "start";

        public string EndPointName => "end";

        public string MovingSoundName => "rolling_sound";

        public string TriggeringSoundName => "trigger_sound";

        public string ItemTriggerParticlesName => "prize_particle";
    }
}
