namespace TelmeRia.Slot.Events
{
   /// <summary>
   /// specific enum to detect then machine change max bet and then show simple bet panel
   /// </summary>
   public enum BetChangeType
   {
      /// <summary>
      /// A bet change that is not a max bet change.
      /// </summary>
      Regular,
      MaxBet,
      IncreaseMax,
      DecreaseMax
   }
}
