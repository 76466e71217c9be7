/*
 * Holds the slot's fixed icon ids, progressive ids and the scene name of the progress panel
 * holder, which are shared by its components.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot156
{
    internal class Slot156Constants
   {
      public const int BaseGameProgressiveId = 4;
      public const int FreeSpinsProgressiveId = 5;
      public const int BaseGameCollectibleId = 12;
      public const int FreeSpinsCollectibleId = 14;
      public const int DetonatorId = 13;
      public const int LastFreeSpinsWildId = 15;
      public const int BaseGameExplodingIconId = 27;
      public const int FreeSpinsExplodingIconId = 28;
      public const int SubstituteWildId = 29;
      public const int SubstituteDetonatorId = 30;
      public const string ProgressPanelHolderName = "progress_bar_holder";

      public const int ScatterId = 1;
      /// <summary>
      /// There are ten ids; 25 is not among them.
      /// </summary>
      public static readonly int[] WildDuplicatedIcons = new[]
                                                         {16, 17, 18, 19, 20, 21, 22, 23, 24, 26};

      /// <summary>
      /// Union keeps first-seen order and drops duplicates. The result is the ten ids above
      /// followed by 13, the same value as DetonatorId, for 11 entries in all.
      /// </summary>
      public static readonly int[] BaseGameSubstitutedIcons = WildDuplicatedIcons.Union(new List<int>
                                                                                       {
                                                                                          13
                                                                                       }).ToArray();
   }
}
