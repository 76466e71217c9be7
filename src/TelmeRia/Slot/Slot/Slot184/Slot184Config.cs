/*
 * Holds the Slot184 game settings read from JSON. Load has Newtonsoft turn the whole JObject into
 * a temporary Slot184Config and then copies each value into this instance. Each list and the
 * dictionary get a new outer collection, while the inner lists of the nested lists are the same
 * objects the temporary instance made. CoinsMultipliers does not come from the JSON.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Slot.Slot.Slot134.Scatter;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.Slot.Slot184
{
    public class Slot184Config : ICustomGameConfig, IWheelOfFortuneConfig
    {
        /// <summary>
        /// Ignores the config and returns an empty array on every read.
        /// </summary>
        public float[] CoinsMultipliers
        {
            get { return Array.Empty<float>(); }
        }

        public List<int> JackpotIcons { get; set; }
        public List<int> GongIcons { get; set; }
        public List<int> GrandJackpotIds { get; set; }
        public List<List<int>> ProgressiveJackpots { get; set; }
        public List<List<int>> ProgressiveIcons { get; set; }
        public List<List<int>> CollectiblesIcons { get; set; }
        public List<List<int>> SubstitueCollectiblesIcons { get; set; }
        public List<List<int>> ProgressAmountMap { get; set; }
        public List<List<int>> FakeReelsIcons { get; set; }
        public Dictionary<int, int> PrizeMultipliersIcons { get; set; }
        public int FatherAnimationProbability { get; set; }

        /// <summary>
        /// Overwrites every property, so a second Load replaces all earlier values. If a list or
        /// dictionary key is missing from the JSON, the matching property on the temporary object
        /// is null, and its copy constructor throws ArgumentNullException.
        /// </summary>
        public void Load(JObject json)
        {
            // A class without a custom converter is filled by matching property names. So the JSON
            // keys must use these property names, including the SubstitueCollectiblesIcons
            // spelling.
            Slot184Config jsonConfig = json.ToObject<Slot184Config>();

            FatherAnimationProbability = jsonConfig.FatherAnimationProbability;
            JackpotIcons = new List<int>(jsonConfig.JackpotIcons);
            GongIcons = new List<int>(jsonConfig.GongIcons);
            GrandJackpotIds = new List<int>(jsonConfig.GrandJackpotIds);
            // The outer list is new, but each inner List<int> is shared with the discarded
            // temporary object.
            ProgressiveJackpots = new List<List<int>>(jsonConfig.ProgressiveJackpots);
            ProgressiveIcons = new List<List<int>>(jsonConfig.ProgressiveIcons);
            CollectiblesIcons = new List<List<int>>(jsonConfig.CollectiblesIcons);
            SubstitueCollectiblesIcons = new List<List<int>>(jsonConfig.SubstitueCollectiblesIcons);
            ProgressAmountMap = new List<List<int>>(jsonConfig.ProgressAmountMap);
            FakeReelsIcons = new List<List<int>>(jsonConfig.FakeReelsIcons);
            PrizeMultipliersIcons = new Dictionary<int, int>(jsonConfig.PrizeMultipliersIcons);
        }
    }
}
