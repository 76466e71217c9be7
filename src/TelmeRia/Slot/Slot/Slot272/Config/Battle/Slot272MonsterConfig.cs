/*
 * Per-monster config read from JSON: an id, alive and dead icon ids used by the battle config's
 * monster checks, and fake reels.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot272.Config.Battle;

public class Slot272MonsterConfig
{
    public int Id { get; set; }
    public int IconId { get; set; }
    public int DeadIconId { get; set; }

    public IList<IList<int>> FakeReels { get; set; }
}
