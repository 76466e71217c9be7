/*
 * Icon enumerator for battle reels. Each icon the default enumerator yields for a reel and
 * enumeration index is passed through the icon replacer's battle rules before it is returned.
 */
using TelmeRia.Slot.Slot.Slot272.SmartFakeReels;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot272.IconEnumerator
{
    // ReSharper disable once InconsistentNaming
    internal class Slot272BattleIconEnumerator : DefaultIconEnumerator
    {
        private readonly Slot272IconReplacer _iconReplacer;

        public Slot272BattleIconEnumerator(Slot272IconReplacer iconReplacer, int reelCount, int lineCount)
            : base(reelCount, lineCount)
        {
            _iconReplacer = iconReplacer;
        }

        public override int GetNext(int reelIndex, uint enumerationIndex)
        {
            var iconId = base.GetNext(reelIndex, enumerationIndex);
            return _iconReplacer.GetBattleReplacedIcon(iconId);
        }
    }
}
