namespace TelmeRia.Slot.Slot.Slot188
{
   /// <summary>
   /// Слот константы
   /// </summary>
   internal class Slot188Constants
   {
      /// <summary>
      /// Reels Count
      /// </summary>
      public const int ReelCount = 5;

      /// <summary>
      /// Lines Count
      /// </summary>
      public const int LineCount = 4;

      /// <summary>
      /// Scatter icon id
      /// </summary>
      public const int ScatterIconId = 1;

      /// <summary>
      /// Wild icon id
      /// </summary>
      public const int WildIconId = 2;
      
      /// <summary>
      /// Bingo icon id
      /// </summary>
      public const int BingoIconId = 13;
      
      /// <summary>
      /// Empty icon id
      /// </summary>
      public const int EmptyIconId = 14;

      /// <summary>
      /// Идентификатор объекта для анимации получения клетки бинго.
      /// </summary>
      public const string BingoFlyObjectId = "bingo_fly_object";

      /// <summary>
      /// Идентификатор объекта для анимации получения клетки бонуса.
      /// </summary>
      public const string BonusFlyObjectId = "bonus_fly_object";

      /// <summary>
      /// Идентификатор объекта для анимации получения бриллианта раздачи призов.
      /// </summary>
      public const string JackpotFlyObjectId = "diamond_fly_object";

      /// <summary>
      /// Jackpot IDs
      /// </summary>
      public static readonly int[] JackpotsIds = {3, 4, 5};
   }
}
