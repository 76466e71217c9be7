/*
 * Returns several reels engine configs for a game and a sub-game id.
 */
using System.Collections.Generic;
using ContentSystem;
using Monosyne;
using TelmeRia.Shared.Slot.Config.NRE;

namespace TelmeRia.Shared.Slot.MultiEngine
{
    public interface IMultiEngineConfigManager
    {
        IList<ReelsEngineConfig> GetMultiConfigs(Game game, int subGameId);
    }
}
