using System.Collections.Generic;
using TelmeRia.Shared.Slot.Anticipation.Calculator;
using TelmeRia.Shared.Slot.Anticipation.Config;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Slot.Components.LandingAnimator;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot260
{
    /// <summary>
    /// Settings of slot 260 in one flat object: its grid and special icons, the exploding icons
    /// and their timing, the landing icon groups, the anticipation speed and when anticipation
    /// starts. Durations are in milliseconds.
    /// </summary>
    public class Slot260Config : ICustomGameConfig, ILandingIconsConfig, IAnticipationConfig, ISlot260RegularConfig, ISlot260ExplosiveIconsConfig
    {
        public int ReelCount { get; set; } = 5;
        public int LineCount { get; set; } = 3;
        public int EmptyIconId { get; set; }
        public int WildId { get; set; }
        public int ScatterId { get; set; }
        public int WildAnimScatterId { get; set; }
        public int ScatteAnimWildId { get; set; }

        public int SpecialExplodingId { get; set; }
        public int DeltaTimeWildAnim { get; set; }
        public int DeltaTimeBetweenDevilAndWildAnim { get; set; }
        public int DeltaTimeBetweenReelAnticipation { get; set; }

        public IDictionary<LandingIconType, IList<int>> LandingIcons { get; set; } = new Dictionary<LandingIconType, IList<int>>();

        public int SpinSpeed { get; set; }
        public int Duration { get; set; }
        public int AccelerationDuration { get; set; }

        public AnticipationCalculatorConfig AnticipationCalculatorConfig { get; set; } = new AnticipationCalculatorConfig();

        /// <summary>
        /// Sets what the JSON holds over the defaults; a list or section given replaces the default.
        /// </summary>
        public void Load(JObject json)
        {
            using (var reader = json.CreateReader())
                new JsonSerializer { ObjectCreationHandling = ObjectCreationHandling.Replace }.Populate(reader, this);
        }
    }
}
