namespace TelmeRia.Slot.SlotCommon
{
   /// <summary>
   /// Explicit values, so each footer layout keeps a fixed numeric id.
   /// </summary>
   public enum FooterType
   {
      Default = 0,
      Multiplier = 1,
      BigButtons = 2,
      WithoutLines = 3
   }
}
