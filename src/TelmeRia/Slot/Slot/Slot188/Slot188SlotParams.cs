/*
 * Fills the shared slot parameters from Slot188Constants: 4 lines, 5 reels, wild icon 2 and
 * scatter icon 1. It also selects the V3 scene and hides the footer in mini games.
 */
using System.Collections.Generic;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot188
{
   /// <summary>
   /// Параметры игры
   /// </summary>
   internal class Slot188SlotParams : SeparatedResourceSlotParams
   {
      public Slot188SlotParams()
      {
         LineCount = Slot188Constants.LineCount;
         ReelCount = Slot188Constants.ReelCount;
         WildIcons = new List<IconDescr> { new IconDescr(Slot188Constants.WildIconId) };
         ScatterIcons = new List<IconDescr> { new IconDescr(Slot188Constants.ScatterIconId) };
         SceneVersion = SceneVersion.V3;
         ShowFooterInMiniGame = false;
      }
   }
}
