using System.Collections.Generic;

namespace TelmeRia.Slot.Components.LandingAnimator
{
   /// <summary>
   /// Icon groups that can have a landing animation.
   /// </summary>
   public enum LandingIconType
   {
      Scatter,
      Wild,
      Bonus,
      Jackpot,
      CashIcons,
      TallIcons,
      MultiplierIcons,
      SubstituteIcons,
      ReSpinTrigger
   }

   public interface ILandingIconsConfig
   {
      /// <summary>
      /// Icon ids for each landing icon group.
      /// </summary>
      IDictionary<LandingIconType, IList<int>> LandingIcons { get; }
   }
}
