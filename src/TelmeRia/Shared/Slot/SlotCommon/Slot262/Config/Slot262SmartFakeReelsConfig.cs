using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot262.Config
{
    /// <summary>
    /// For an icon id, the icons a fake reel shows in its place.
    /// </summary>
    public class Slot262SmartFakeReelsConfig : ISlot262SmartFakeReelsConfig
    {
        public Dictionary<int, IList<int>> IconReplaceRules { get; set; } = new Dictionary<int, IList<int>>();

        IReadOnlyDictionary<int, IList<int>> ISlot262SmartFakeReelsConfig.IconReplaceRules => IconReplaceRules;
    }
}
