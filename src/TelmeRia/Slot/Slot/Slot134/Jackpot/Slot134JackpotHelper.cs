/*
 * Jackpot settings for this slot: five jackpots, icon 13 as the jackpot icon, and no jackpots in
 * the collectable minigame. The explicit IBaseJackpotHelper members forward to the base
 * implementations, so callers through that interface reach them.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper;

namespace TelmeRia.Slot.Slot.Slot134.Jackpot
{
   public class Slot134JackpotHelper : BaseJackpotHelper, IJackpotHelper, IBaseJackpotHelper
   {
      public int JackpotsCount
      {
         get { return 5; }
      }

      public int JackpotIconId
      {
         get { return 13; }
      }

      public bool IsJackpotActive(int freeSpinsModeId)
      {
         // Jackpots apply in every free-spin mode except the collectable minigame.
         return !Slot134Helper.IsCollectableMinigame(freeSpinsModeId);
      }

      //Have to overcast because base version uses protected members
      int IBaseJackpotHelper.JackpotProgressiveStateStartId
      {
         get { return base.JackpotProgressiveStateStartId; }
      }

      bool IBaseJackpotHelper.IsJackpotIconOnReel(List<List<int>> viewReels, int reelIndex)
      {
         return base.IsJackpotIconOnReel(viewReels, reelIndex);
      }

      bool IBaseJackpotHelper.IsJackpotIconOnLastReel(List<List<int>> viewReels)
      {
         return base.IsJackpotIconOnLastReel(viewReels);
      }

      public override bool IsJackpotIcon(int icon)
      {
         // Only the icon id equal to JackpotIconId matches.
         return icon == JackpotIconId;
      }
   }
}
