/*
 * Declares the battle configuration on top of ICustomGameConfig. It provides hunter and monster
 * lists, progressive ids, engine indexes and line counts for the hunter and monster engines, and
 * counter holder names. It also holds timing values and icon ids, plus predicates that classify
 * engine indexes and monster icon ids.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Config;

namespace TelmeRia.Slot.Slot.Slot272.Config.Battle
{
	public interface ISlot272BattleConfig : ICustomGameConfig
	{
		IList<Slot272HunterConfig> Hunters { get; }
		IList<Slot272MonsterConfig> Monsters { get; }

		int HunterIndexProgressiveId { get; }
		int KilledMonstersProgressiveId { get; }
		int TotalFreeSpinsProgressiveId { get; }
		IList<int> HunterEngineIndexes { get; }
		int HunterEngineLineCount { get; }
		IList<int> MonsterEngineIndexes { get; }
		int MonsterEngineLineCount { get; }
		string HunterCounterHolderName { get; }
		string MonsterCounterHolderName { get; }
		int ReviveAnimationDelay { get; }
		int IconCounterStartId { get; }
		int BulbFromServerId { get; }
		int EmptyIconId { get; }
		int DelayAfterFreeSpinsPopupShow { get; }
		bool IsCounterEngine(int index);
		bool IsMonster(int iconId);
		bool IsAliveMonster(int iconId);
		bool IsDeadMonster(int iconId);
	}
}
