using System.Collections.Generic;
using System.Linq;
using ReelsEngine;
using TelmeRia.Shared.Slot.SlotCommon.Slot134;

namespace TelmeRia.Slot.Slot.Slot134
{
    public class Slot134IconEnumerator : DefaultIconEnumerator
    {
        public Slot134IconEnumerator(int reelCount, int lineCount) : base(reelCount, lineCount) {}

        public override void SetInitialReels(List<List<int>> initialReels)
        {
            // Replacement happens in place, so the caller's lists are changed too.
            foreach (var reel in initialReels)
            {
                ReplaceIcons(reel);
            }
            
            base.SetInitialReels(initialReels);
        }

        public override void SetWinTapes(int reel, IEnumerable<int> tapes)
        {
            // Copied into an array so the values can be overwritten and the sequence is enumerated
            // only once.
            var reelIcons = tapes.ToArray();
            ReplaceIcons(reelIcons);
            
            base.SetWinTapes(reel, reelIcons);
        }

        // В некоторых случаях, слот может вернуть фейковые иконки, другие провайдеры заменяют их на иконки соответсвующие id барабана, который пытается эти иконки отобразить 
        // Но в 134 иконку могли вернуть некоторых иконок нет, то они в любом случае не будут выпадать, поэтому мы их заменяем на рандомные их тех, что могут выпасть
        private void ReplaceIcons(IList<int> icons)
        {
            for (int i = 0; i < icons.Count; i++)
            {
                if (Slot134Constants.ServerFakeIcons.Contains(icons[i]))
                {
                    // Each fake icon gets its own independent random pick.
                    icons[i] = RandomIconHelper.GetRandomIconByAmount(Slot134Constants.StartLowIconId,
                        Slot134Constants.LowIconsCount);
                }
            }
        }
    }
}
