/*
 * Holds the game's layout, icon and mode settings. Load fills them from a JSON object. Each scalar
 * falls back to the same default as its property initializer when its key is absent. Collections
 * are replaced wholesale by whatever JsonUtils reads. Other components see this one object through
 * several small config interfaces, such as cash icons, slot switching, fallen icons, landing icons
 * and jackpot mapping. The helper lookups GetModeEngineIndexes and GetIconPrizeType only give
 * useful results after Load has filled the dictionaries they read.
 */
namespace TelmeRia.Slot.Slot.Slot245
{
  using System.Collections.Generic;
  using System.Linq;
  using Newtonsoft.Json.Linq;
  using TelmeRia.Shared.Slot.Components;
  using TelmeRia.Shared.Slot.Components.FallenIcons;
  using TelmeRia.Shared.Slot.Components.Jackpot;
  using TelmeRia.Shared.Slot.Config;
  using TelmeRia.Shared.Slot.Config.NRE;
  using TelmeRia.Slot.Components.LandingAnimator;
  using TelmeRia.Slot.MultiEngine.SlotSwitch;
  using TelmeRia.Slot.Slot.Slot245.FallenIcons;

  public class Slot245Config : ICustomGameConfig, ICashIconConfig, ISlotSwitchEngineConfig, ISlotSwitcherConfig, ISlot245FallenIconsConfig, IJackpotMappingConfig, ILandingIconsConfig
  {
    public int ReelCount { get; private set; } = 5;

    public int LineCount { get; private set; } = 3;

    public int NudgingWildId { get; private set; } = 12;

    public int TallWildId { get; private set; } = 53;

    public int TallIconHeight { get; private set; } = 3;

    public int TallIconWidth { get; private set; } = 1;

    public int RegularEngineIndex { get; private set; } = 0;

    public int RegularSlotMode { get; private set; } = 0;

    public int FreeSpinSlotMode { get; private set; } = -1;

    public int RespinSlotMode { get; private set; } = 1;

    public int EmptyIconId { get; private set; } = 52;

    public int LockItLinkPrizeShowDelay { get; private set; } = 1000;

    public int FallenIconsStartAnimationDelay { get; private set; } = 1000;

    public IList<int> CashIconIds { get; private set; } = new List<int>();

    /// <summary>
    /// Maps a slot mode number to the list of reel engine indexes used in that mode. It is read,
    /// for example, with RespinSlotMode to get one engine per respin row.
    /// </summary>
    public IDictionary<int, IList<int>> SlotModeEngineIndexes { get; private set; } = new Dictionary<int, IList<int>>();

    /// <summary>
    /// Indexes the dictionary directly, so the mode must be present as a key in the loaded
    /// SlotModeEngineIndexes.
    /// </summary>
    public IList<int> GetModeEngineIndexes(int mode) => this.SlotModeEngineIndexes[mode];

    public IList<int> SpecialFallenIconIds { get; private set; } = new List<int>();

    public IDictionary<FallenIconType, IList<int>> FallenIconsPrizeTypes { get; private set; } = new Dictionary<FallenIconType, IList<int>>();

    /// <summary>
    /// Maps a prize type key to the icon ids that belong to it. GetIconPrizeType searches it in
    /// reverse, from icon to key.
    /// </summary>
    public IDictionary<int, IList<int>> FallenIconsStateIds { get; private set; } = new Dictionary<int, IList<int>>();

    /// <summary>
    /// Virtual, so a derived config can read more keys. An override should call this one so the
    /// shared fields are still filled.
    /// </summary>
    public virtual void Load(JObject json)
    {
      this.ReelCount = JsonUtils.ReadInt(json, "ReelCount", 5);
      this.LineCount = JsonUtils.ReadInt(json, "LineCount", 3);
      this.NudgingWildId = JsonUtils.ReadInt(json, "NudgingWildId", 12);
      this.TallWildId = JsonUtils.ReadInt(json, "TallWildId", 53);
      this.TallIconHeight = JsonUtils.ReadInt(json, "TallIconHeight", 3);
      this.TallIconWidth = JsonUtils.ReadInt(json, "TallIconWidth", 1);
      this.EmptyIconId = JsonUtils.ReadInt(json, "EmptyIconId", 52);
      this.RegularEngineIndex = JsonUtils.ReadInt(json, "RegularEngineIndex", 0);
      this.RegularSlotMode = JsonUtils.ReadInt(json, "RegularSlotMode", 0);
      this.FreeSpinSlotMode = JsonUtils.ReadInt(json, "FreeSpinSlotMode", -1);
      this.RespinSlotMode = JsonUtils.ReadInt(json, "RespinSlotMode", 1);
      // The JSON key is "CashIcons", not the property name "CashIconIds".
      this.CashIconIds = JsonUtils.ReadArray<int>(json, "CashIcons");
      this.LandingIcons = JsonUtils.ReadDictionary<LandingIconType, IList<int>>(json, "LandingIcons");
      this.FallenIconsPrizeTypes = JsonUtils.ReadDictionary<FallenIconType, IList<int>>(json, "FallenIconsPrizeTypes");
      this.SpecialFallenIconIds = JsonUtils.ReadArray<int>(json, "SpecialFallenIconIds");
      this.SlotModeEngineIndexes = JsonUtils.ReadDictionary<int, IList<int>>(json, "SlotModeEngineIndexes");
      this.FallenIconsStateIds = JsonUtils.ReadDictionary<int, IList<int>>(json, "FallenIconsStateIds");
    }

    /// <summary>
    /// Returns the key of the first entry whose icon list contains iconId. For example, with {1:
    /// [20, 21], 2: [22]}, icon 22 gives 2. LINQ First throws if no list contains the id, so
    /// callers should pass only ids listed in FallenIconsStateIds.
    /// </summary>
    public int GetIconPrizeType(int iconId) => this.FallenIconsStateIds.First<KeyValuePair<int, IList<int>>>(i => i.Value.Contains(iconId)).Key;

    public IDictionary<LandingIconType, IList<int>> LandingIcons { get; private set; } = new Dictionary<LandingIconType, IList<int>>();

    /// <summary>
    /// Fixed mapping from server jackpot index to named jackpot, not read by Load.
    /// Slot245JackpotDataProvider indexes it with each jackpot's Id, so every Id the server sends
    /// must be one of 0 to 3.
    /// </summary>
    public IDictionary<int, NamedJackpot> JackpotIndexNames { get; } = new Dictionary<int, NamedJackpot>()
    {
      {
        0,
        NamedJackpot.Mega
      },
      {
        1,
        NamedJackpot.Maxi
      },
      {
        2,
        NamedJackpot.Mini
      },
      {
        3,
        NamedJackpot.Minor
      }
    };
  }
}
