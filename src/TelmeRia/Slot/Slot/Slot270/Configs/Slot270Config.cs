/*
 * Collects the five configuration objects for this slot behind ICustomGameConfig. Every property
 * starts with its type's built-in defaults, so the object is usable before Load runs. Load then
 * reassigns all five from JSON, passing each key with a factory that builds a fresh default
 * object.
 */
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.Components.LandingAnimator;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.Slot.Slot270.Configs
{
    public class Slot270Config : ICustomGameConfig
    {
        public ILandingIconsConfig LandingIconsConfig { get; private set; } = new Slot270LandingIconsConfig();
        public IWatermarkIconsConfig WatermarkIconsConfig { get; private set; } = new Slot270WatermarkIconsConfig();
        public Slot270SwapIconsFeatureConfig SwapIconsConfig { get; private set; } = new Slot270SwapIconsFeatureConfig();
        public Slot270FreeSpinsModeIdConfig ModeIdConfig { get; private set; } = new Slot270FreeSpinsModeIdConfig();
        public Slot270FakeReelsConfig FakeReelsConfig { get; private set; } = new Slot270FakeReelsConfig();


        public void Load(JObject json)
        {
            LandingIconsConfig = json.ReadObject("LandingIconsConfig", () => new Slot270LandingIconsConfig());
            WatermarkIconsConfig = json.ReadObject("WatermarkIconsConfig", () => new Slot270WatermarkIconsConfig());
            SwapIconsConfig = json.ReadObject("SwapIconsConfig", () => new Slot270SwapIconsFeatureConfig());
            ModeIdConfig = json.ReadObject("ModeIdConfig", () => new Slot270FreeSpinsModeIdConfig());
            // This key is passed with a lowercase first letter, unlike the other four keys.
            FakeReelsConfig = json.ReadObject("fakeReelsConfig", () => new Slot270FakeReelsConfig());
        }
    }
}
