using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.Slot.Slot188.Bingo;

using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.Slot.Slot188
{
   public class Slot188Config : ICustomGameConfig, SlotCommon.Slot125.Config.IJackpotConfig
   {
      /// <summary>
      /// Jackpot Values Shift duration
      /// </summary>
      public int JackpotShiftDuration { get; private set; }

      /// <summary>
      /// Jackpot counting delta.
      /// </summary>
      public int JackpotCountingDelta { get; private set; }

      /// <summary>
      /// Количество очков чтобы выиграть минорный джекпот
      /// </summary>
      public int DiamondsForMinorJackpot { get; private set; }

      /// <summary>
      /// Количество очков чтобы выиграть мажорный джекпот
      /// </summary>
      public int DiamondsForMajorJackpot { get; private set; }

      /// <summary>
      /// Количество очков чтобы выиграть супер джекпот
      /// </summary>
      public int DiamondsForGrandJackpot { get; private set; }
      
      /// <summary>
      /// Время ожидания выигрыша джекпота (последнего)
      /// </summary>
      public int JackpotAdditionalWaitTime { get; private set; }
      
      /// <summary>
      /// Every key is optional; a missing key falls back to the default shown.
      /// </summary>
      public void Load(JObject json)
      {
         // Both values feed the jackpot counter animation; the delta also sets how far back the
         // count restarts when a value drops.
         JackpotShiftDuration = JsonUtils.ReadInt(json, "jackpotShiftDuration", 250);
         JackpotCountingDelta = JsonUtils.ReadInt(json, "jackpotCountingDelta", 100);

         // Diamond thresholds rise from minor to grand (1, 3, 5 by default).
         DiamondsForMinorJackpot = JsonUtils.ReadInt(json, "diamondsForMinorJackpot", 1);
         DiamondsForMajorJackpot = JsonUtils.ReadInt(json, "diamondsForMajorJackpot", 3);
         DiamondsForGrandJackpot = JsonUtils.ReadInt(json, "diamondsForGrandJackpot", 5);

         JackpotAdditionalWaitTime = JsonUtils.ReadInt(json, "jackpotAdditionalWaitTime", 2000);

         // A missing "bingo" section yields a default bingo config, so Bingo is never left null by
         // Load.
         Bingo = JsonUtils.ReadObject(json, "bingo", () => new Slot188BingoConfig());
      }

      public Slot188BingoConfig Bingo { get; private set; } = new Slot188BingoConfig();
    }
}
