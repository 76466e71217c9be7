/*
 * Holds one battle round's data, built by the bonus processor from a server response and passed to
 * the battle controller to drive the monster, hunter and revive animations.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot272.Battle.Bonus
{
  internal class Slot272BonusBattleInfo
  {
    public double CurrentWin { get; set; }
    public int KilledMonstersCount { get; set; }
    public int MonsterIconId { get; set; }
    public int NextHunterId { get; set; }
    public bool IsHunterWin { get; set; }
    public bool IsHunterRevived { get; set; }
    public bool IsBonusEnd { get; set; }
    public IList<int> HunterWinReel { get; set; }
    public IList<int> MonsterWinReel { get; set; }
  }
}
