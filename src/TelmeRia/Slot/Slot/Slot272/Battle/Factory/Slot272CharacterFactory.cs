/*
 * Builds battle characters as UI controls. Each method asks the shared SlotUiControlFactory to
 * create and initialize a hunter or monster control keyed by the config's Id. It passes the result
 * through ThrowCanceledIfNull and returns it as ISlot272Character.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared;
using TelmeRia.Slot.Slot.Slot272.Battle.Ui;
using TelmeRia.Slot.Slot.Slot272.Config.Battle;

namespace TelmeRia.Slot.Slot.Slot272.Battle.Factory
{
    internal class Slot272CharacterFactory
    {
        private readonly SlotUiControlFactory _uiControlFactory;

        public Slot272CharacterFactory(SlotUiControlFactory uiControlFactory)
        {
            _uiControlFactory = uiControlFactory;
        }

        public async Task<ISlot272Character> CreateHunterAsync(Slot272HunterConfig config, CancellationToken token)
        {
            // The caller's token goes straight to the control factory, and config.Id is the only
            // value the config contributes.
            var character = await _uiControlFactory.CreateAndInitializeAsync<Slot272HunterUiControl>(token, config.Id);
            character.ThrowCanceledIfNull();
            return character;
        }

        public async Task<ISlot272Character> CreateMonsterAsync(Slot272MonsterConfig config, CancellationToken token)
        {
            var character = await _uiControlFactory.CreateAndInitializeAsync<Slot272MonsterUiControl>(token, config.Id);
            character.ThrowCanceledIfNull();
            return character;
        }
    }
}
