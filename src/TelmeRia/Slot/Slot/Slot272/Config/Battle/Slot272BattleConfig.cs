/*
 * Holds Slot272 battle settings: progressive ids, engine indexes for the hunter and monster
 * counters, counter node names, icon ids and delays. All of these have built-in defaults, plus
 * hunter and monster lists read from JSON by Load. The query methods classify engine indexes and
 * icon ids against these values. The monster checks read Monsters, which stays null until Load
 * runs, so Load must be called first.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.Slot.Slot272.Config.Battle;

public class Slot272BattleConfig : ISlot272BattleConfig, ICustomGameConfig
{
    public int KilledMonstersProgressiveId { get; private set; } = 1;
    public int TotalFreeSpinsProgressiveId { get; private set; } = 2;
    public int HunterIndexProgressiveId { get; private set; }

    public IList<int> HunterEngineIndexes { get; private set; } = new List<int>
    {
        26, 27
    };

    public int HunterEngineLineCount { get; private set; } = 7;

    public IList<int> MonsterEngineIndexes { get; private set; } = new List<int>
    {
        28, 29
    };

    public int MonsterEngineLineCount { get; private set; } = 7;
    public string HunterCounterHolderName { get; private set; } = "slayerCounter";
    public string MonsterCounterHolderName { get; private set; } = "monsterCounter";
    public int ReviveAnimationDelay { get; private set; } = 300;
    public int IconCounterStartId { get; private set; } = 49;
    public int BulbFromServerId { get; private set; } = -1;

    public int EmptyIconId { get; private set; } = 71;

    // Состояние ожидания перед появлением попапа с фриспинами
    public int DelayAfterFreeSpinsPopupShow { get; private set; } = 500;

    public IList<Slot272HunterConfig> Hunters { get; private set; }
    public IList<Slot272MonsterConfig> Monsters { get; private set; }

    /// <summary>
    /// With the default lists, this is true only for 26, 27, 28 and 29.
    /// </summary>
    public bool IsCounterEngine(int index)
    {
        return HunterEngineIndexes.Contains(index) || MonsterEngineIndexes.Contains(index);
    }

    /// <summary>
    /// An icon is a monster if any monster config lists it as its IconId or its DeadIconId. For
    /// example, a config with IconId 5 and DeadIconId 6 makes both 5 and 6 count.
    /// </summary>
    public bool IsMonster(int iconId)
    {
        return IsAliveMonster(iconId) || IsDeadMonster(iconId);
    }

    public bool IsAliveMonster(int iconId)
    {
        return Monsters.FirstOrDefault(x => x.IconId == iconId) != null;
    }

    public bool IsDeadMonster(int iconId)
    {
        return Monsters.FirstOrDefault(x => x.DeadIconId == iconId) != null;
    }

    public void Load(JObject json)
    {
        Hunters = json.ReadArray("hunters", () => new[]
        {
            new Slot272HunterConfig()
        });

        Monsters = json.ReadArray("monsters", () => new[]
        {
            new Slot272MonsterConfig()
        });
    }
}
