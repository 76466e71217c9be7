/*
 * The set of tiles: counts of all and of broken tiles, initialization with a game scene, reels
 * config and sound wrapper, restoring tiles at given positions, selecting the tiles to process for
 * a list of positions, and hide, show and reset for the whole set.
 */
using System.Collections.Generic;
using Monosyne.Components;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Components.BreakingTiles
{
   public interface ITileItems
   {
      int Count { get; }
      int BrokenTilesCount { get; }

      void Initialize(GameComponent gameScene, IReelsConfig reelConfig, ISoundPlayerWrapper sound);
      
      void Restore(IEnumerable<int> positions);
      IEnumerable<ITileItem> GetProcessTiles(List<int> positions);

      void Hide();

      void Show();

      void Reset();
   }
}
