using System.Collections.Generic;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    /// <summary>
    /// Gives the machine's game config: every member reads the config the environment holds when it is read.
    /// </summary>
    public class GameConfigDecoratorComponent : EnvironmentComponent, IGameConfig
    {
        private IGameConfig Config => MachineEnvironment.GameConfig;

        public IStaticConfig StaticConfig => Config.StaticConfig;
        public IAnticipationConfig AnticipationConfig => Config.AnticipationConfig;
        public ISpinConfig RegularSpinConfig => Config.RegularSpinConfig;
        public ISpinConfig FreeSpinConfig => Config.FreeSpinConfig;
        public ISpinConfig ReSpinConfig => Config.ReSpinConfig;
        public IReadOnlyDictionary<SlotState, string> Mapper => Config.Mapper;
        public IReadOnlyDictionary<string, ISpinConfig> SpinConfigs => Config.SpinConfigs;
    }
}
