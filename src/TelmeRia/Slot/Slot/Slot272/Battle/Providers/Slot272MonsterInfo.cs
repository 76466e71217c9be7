/*
 * Pairs a monster's config with its character; both are set once in the constructor and cannot
 * change afterwards.
 */
using TelmeRia.Slot.Slot.Slot272.Battle.Ui;
using TelmeRia.Slot.Slot.Slot272.Config.Battle;

namespace TelmeRia.Slot.Slot.Slot272.Battle.Providers
{
    internal class Slot272MonsterInfo
    {
        public Slot272MonsterConfig Config { get; }
        public ISlot272Character Character { get; }
        
        public Slot272MonsterInfo(Slot272MonsterConfig config, ISlot272Character character)
        {
            Config = config;
            Character = character;
        }
    }
}
