/*
 * Holds this slot's custom configuration, covering landing icon lists and anticipation settings.
 * Defaults come from the property initializers, and Load replaces some of them from JSON.
 */
using System;
using TelmeRia.Shared.Slot.Anticipation.Calculator;
using TelmeRia.Shared.Slot.Anticipation.Config;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.Slot.Slot292
{
  public class Slot292Config : ICustomGameConfig
  {
    public Slot292LandingConfig LandingIconsConfig { get; private set; } = new();
    /// <summary>
    /// The Range constructor arguments are overwritten by the initializer, so the icon count limit
    /// ends up 4 to 20 and the reel index limit 0 to 4.
    /// </summary>
    public AnticipationCalculatorConfig AnticipationCalculatorConfig { get; private set; } = new()
    {
      IconCountLimit = new Range(0, 0)
      {
        Min = 4,
        Max = 20
      },
      ReelIndexLimit = new Range(0, 0)
      {
        Min = 0,
        Max = 4
      },
    };

    public AnticipationConfig AnticipationConfiguration { get; private set; } = new()
    {
      AccelerationDuration = 100,
      Duration = 1000,
      SpinSpeed = 130
    };

    /// <summary>
    /// Load never reads AnticipationCalculatorConfig, so it always keeps its defaults. The landing
    /// fallback is a new config whose lists are null. The anticipation fallback returns the current
    /// value, which keeps the defaults above.
    /// </summary>
    public void Load(JObject json)
    {
      LandingIconsConfig = json.ReadObject("LandingIconsConfig", () => new Slot292LandingConfig());
      AnticipationConfiguration = json.ReadObject("AnticipationConfiguration", () => AnticipationConfiguration);
    }
  }

  public class Slot292LandingConfig
  {
    public System.Collections.Generic.IList<int> SubstituteIcons { get; set; }
    public System.Collections.Generic.IList<int> ScatterIcons { get; set; }
  }
}
