using Monosyne;

namespace TelmeRia.Slot.Components.Stack
{
   /// <summary>
   /// Position, size and multiplier of a stacked icon block.
   /// </summary>
   public struct Stack
   {
      /// <summary>
      /// Icon id on lower left position
      /// </summary>
      public int IconId;

      public int Multiplier;

      public Size Size;

      public Size FirstIconPos;
   }
}
