/*
 * Supplies the scene node and sound names that the wheel feature panel looks up. The cell and item
 * patterns each hold a {0} placeholder to be filled by string formatting.
 */
namespace TelmeRia.Slot.Slot.Slot197.WheelFeature
{
    using Components.RandomFeature.Panel;

    internal class Slot197FeaturePanelNameConvention : IRandomFeaturePanelNameConvention
    {
        public string CellNamePattern => "cell_{0}";

        public string ItemNamePattern => "prize_{0}";

        public string FeaturePanelName => "prize_panel";

        public string MovingSoundName => "rolling_sound";

        public string TriggeringSoundName => "trigger_sound";

        public string ItemTriggerParticlesName => "prize_particle";

        public string StartPointName => "start";

        public string EndPointName => "end";
    }
}
