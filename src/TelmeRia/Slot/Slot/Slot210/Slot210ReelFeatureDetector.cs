/*
 * Answers feature questions from the current view reels, looking only at short reels 1 and 3 with
 * each reel's first entry skipped. Anticipation is wanted when reel 1 shows only the beauty-blue
 * or only the beast tall icon, or when the previous response had respins. The x5 gift needs the
 * beast on both short reels, and the no-skip check needs only the prince on reel 3.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot210
{
    internal class Slot210ReelFeatureDetector : SlotComponent, ISlot210ReelFeatureDetector
    {
        private List<List<int>> ViewReels => CurrentResponse.ViewReels;

        public bool IsAnticipationNeeded()
        {
            return IsFirstReelLooksPromising() || IsThreeHolesAnticipationNeeded();
        }

        public bool IsThreeHolesAnticipationNeeded()
        {
            // With no previous response the comparison is against null, which gives false.
            return PreviousResponse?.ReSpinCount > 0;
        }

        public bool IsThreeHolesNoSkip()
        {
            return ViewReels[Slot210Constants.SecondShortReelIndex].Skip(1).All(x => x == Slot210Constants.PrinceTallIconId);
        }

        public bool IsX5MultiplierGift()
        {
            return IsShortReelsConsistFromIcon(Slot210Constants.BeastTallIconId);
        }

        private bool IsShortReelsConsistFromIcon(int iconId)
        {
            return ViewReels[Slot210Constants.FirstShortReelIndex].Skip(1).All(x => x == iconId)
                   && ViewReels[Slot210Constants.SecondShortReelIndex].Skip(1).All(x => x == iconId);
        }
        
        private bool IsFirstReelLooksPromising()
        {
            List<int> symbolsAtFirstShortReel = ViewReels[Slot210Constants.FirstShortReelIndex].Skip(1).ToList();
            return symbolsAtFirstShortReel.All(x => x == Slot210Constants.BeautyBlueTallIconId) ||
                   symbolsAtFirstShortReel.All(x => x == Slot210Constants.BeastTallIconId);
        }
    }
}
