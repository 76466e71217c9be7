/*
 * Supplies the fixed scene-object names and `{0}` name patterns that a random feature panel uses
 * for its cells, items, sounds, particles and path points. Only the panel name varies, and it is
 * built from the reel index.
 */
using TelmeRia.Slot.Components.RandomFeature.Panel;

namespace TelmeRia.Slot.Slot.Slot205.Bugs
{
    internal class Slot205FeaturePanelNameConvention : IRandomFeaturePanelNameConvention
    {
        private readonly int _reelIndex;

        public string CellNamePattern => "nest_{0}";

        public string ItemNamePattern => "bug_{0}";

        /// <summary>
        /// For reel index 2 this gives "reel_2_bugs", so each reel's panel has its own name.
        /// </summary>
        public string FeaturePanelName => $"reel_{_reelIndex}_bugs";

        public string MovingSoundName => "crawling_sound";

        public string TriggeringSoundName => "trigger_sound";

        public string ItemTriggerParticlesName => "prize_particle";

        public string StartPointName => "start";

        public string EndPointName => "end";

        public Slot205FeaturePanelNameConvention(int reelIndex)
        {
            _reelIndex = reelIndex;
        }
    }
}
