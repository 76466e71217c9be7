/*
 * Supplies the random icon function for each engine and a rule for replacing random wilds. Respin
 * engines always get the empty icon id, while other engines draw from the first-reel ids followed
 * by the low ids. The replace rule treats icon 29 as the random wild and swaps it for a random
 * mighty-cash id.
 */
namespace TelmeRia.Slot.Slot.Slot219.IconEnumerator
{
    using System;
    using System.Linq;
    using TelmeRia.Slot.Interfaces;
    using TelmeRia.Slot.Slot.Slot137.IconEnumerator;
    using TelmeRia.Slot.Slot.Slot178;
    using TelmeRia.Slot.Slot.Slot142.RandomWild;
    using Monosyne.Ext.Utils;

    internal class Slot219IconEnumeratorComponent : Slot137IconEnumeratorComponent
    {
        public Slot219IconEnumeratorComponent(IRespinHelper respinHelper, int emptyIconId) : base(respinHelper, emptyIconId)
        {
        }

        protected override Func<int, int> GetIconsRandomFunc(int index)
        {
            if (RespinHelper.IsRespinEngine(index))
            {
                // Respin engines get a constant function, so every generated icon there is
                // EmptyIconId.
                return T => EmptyIconId;
            }

            return x =>
            {
                // The pool is rebuilt on every call; an id found in both lists appears twice and
                // is drawn twice as often. Next has an exclusive upper bound, so every index from
                // 0 to Length−1 can be drawn.
                var values = Slot178Constants.FirstReelIconIds.Concat(Slot178Constants.LowIconIds).ToArray();
                return values[Random.Next(0, values.Length)];
            };
        }
    }

    internal class Slot219IconReplaceRule : IIconReplaceRule
    {
        public bool IsRandomWildIcon(int iconId)
        {
            return iconId == 29;
        }

        public int GetReplacedWildIcon(int iconId)
        {
            // Ignores the incoming id and picks any mighty-cash id at random.
            return Slot178Constants.MightyCashIds.RandomElement();
        }
    }
}
