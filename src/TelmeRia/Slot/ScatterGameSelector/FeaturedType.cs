/*
 * Kinds a scatter game selection can feature, valued from None at 0 to Respins at 4.
 */
namespace TelmeRia.Slot.ScatterGameSelector
{
   public enum FeaturedType
   {
      None = 0,
      Bonus = 1,
      FreeSpins = 2,
      Coins = 3,
      Respins = 4
   }
}
