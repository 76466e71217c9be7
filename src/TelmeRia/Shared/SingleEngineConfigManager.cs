using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using Monosyne;

namespace TelmeRia.Shared
{
    /// <summary>
    /// Config manager of a machine with one reel engine: its config is the game config file itself.
    /// </summary>
    public class SingleEngineConfigManager : SlotConfigManagerBase, ISlotConfigManager
    {
        public SingleEngineConfigManager(Game game) : base(game)
        {
        }

        public ReelsEngineConfig GetConfig(Game game, int subGameId)
        {
            if (LoadDefaultConfig(game, subGameId, false))
                throw new SlotConfigLoadingExeption($"Default config loading failed for {subGameId}!");
            return _defaultConfig;
        }
    }
}
