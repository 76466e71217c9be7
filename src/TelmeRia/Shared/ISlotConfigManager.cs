/*
 * Gets the reels engine config for a game's sub-game and loads typed custom configs; T needs a
 * parameterless constructor.
 */
using ContentSystem;
using Monosyne;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;

namespace TelmeRia.Shared
{
    public interface ISlotConfigManager
    {
        ReelsEngineConfig GetConfig(Game game, int subGameId);

        T LoadCustomConfig<T>(int subGameId) where T : ICustomGameConfig, new();
    }
}
