/*
 * Server payload for one bonus step. It extends the common bonus response with the running win,
 * the dead monster count, the current monster, the next hunter and a nested battle outcome
 * carrying both reels. The processor maps it into a battle snapshot.
 */
using System.Collections.Generic;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot272.Battle.Bonus
{
  internal class Slot272BonusResponse : BonusLevelResponse
  {
    public double CurrentWin { get; set; }
    public int DeadMonsters { get; set; }
    public int CurrentMonsterId { get; set; }
    public int NextHunterId { get; set; }
    public BattleResult BattleResult { get; set; }
  }

  internal class BattleResult
  {
    public bool HunterWon { get; set; }
    public bool HuntersRevived { get; set; }
    public IList<int> HunterReel { get; set; }
    public IList<int> MonsterReel { get; set; }
  }
}
