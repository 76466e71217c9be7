/*
 * Chooses the icon id to show on fake reels in place of a real one. Regular and battle icons use
 * separate rule tables, and a matching rule yields a random pick from its list. Without a rule,
 * regular icons stay as they are and battle icons are offset.
 */
using TelmeRia.Slot.Slot.Slot272.Config.Battle;
using TelmeRia.Slot.Slot.Slot272.Config.SmartFakeReels;
using Monosyne.Ext.Utils;

namespace TelmeRia.Slot.Slot.Slot272.SmartFakeReels
{
    internal class Slot272IconReplacer
    {
        private readonly ISlot272BattleConfig _battleConfig;
        private readonly Slot272SmartFakeReelsConfig _smartFakeReelsConfig;

        public Slot272IconReplacer(
            ISlot272BattleConfig battleConfig,
            Slot272SmartFakeReelsConfig smartFakeReelsConfig)
        {
            _battleConfig = battleConfig;
            _smartFakeReelsConfig = smartFakeReelsConfig;
        }

        public int GetRegularReplacedIcon(int iconId)
        {
            if (!_smartFakeReelsConfig.RegularIconReplaceRules.TryGetValue(iconId, out var replacedIconIdList))
                return iconId;

            return replacedIconIdList.RandomElement();
        }
        public int GetBattleReplacedIcon(int iconId)
        {
            if (_smartFakeReelsConfig.BattleIconReplaceRules.TryGetValue(iconId, out var replacedIconIdList))
                return replacedIconIdList.RandomElement();

            // With no battle rule the id is shifted by IconCounterStartId. For example, icon 3
            // with a start id of 100 becomes 103, while an unmapped regular icon comes back
            // unchanged.
            return iconId + _battleConfig.IconCounterStartId;
        }
    }
}
