/*
 * Declares the icon groups that can have a landing animation and a config contract that maps each
 * group to its icon ids.
 */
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
      ReSpinTrigger,
      /// <summary>
      /// Scatter through ReSpinTrigger get implicit values 0 to 8, so this explicit 9 continues the
      /// sequence. A member inserted among those first nine would push ReSpinTrigger to 9,
      /// duplicating BonusGame's value.
      /// </summary>
      BonusGame = 9,
      Coin = 10,
      CoolWars = 11,
      Crash = 12,
      Cross = 13,
      EagerEggs = 14,
      FreeGames = 15,
      FreeSpins = 16,
      FreeSpinsWild = 17,
      FreeSpinsWildLanding = 18,
      Gold = 19,
      Idle = 20,
      Infinity = 21,
      Instructor = 22,
      JackpotWheel = 23,
      Lantern = 24,
      MultiplierSubstituteIcon = 25,
      NiceEggs = 26,
      Normal = 27,
      Regular = 28,
      RespinScatter = 29,
      ScatterAnticipation = 30,
      ScatterLanding = 31,
      ScatterMultiplier = 32,
      Special = 33,
      WildMultiplier = 34
   }

   public interface ILandingIconsConfig
   {
      /// <summary>
      /// Icon ids for each landing icon group.
      /// </summary>
      IDictionary<LandingIconType, IList<int>> LandingIcons { get; }
   }
}
