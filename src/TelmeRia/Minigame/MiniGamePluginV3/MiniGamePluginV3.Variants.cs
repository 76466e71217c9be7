/*
 * Two thin bases over the generic mini-game plugin. One fixes the bonus response type to
 * BonusLevelResponse. The other also loads a typed custom configuration for the sub-game during
 * construction, so derived games can read CustomConfig as soon as their own constructor body runs.
 */
using ZALVETIA.Common.UI;
using TelmeRia.Shared;
using TelmeRia.Shared.Minigame.MiniGamePluginV3.Resources;
using TelmeRia.Shared.Slot.Config;
using MinigameEngine.Core.Configuration;
using MinigameEngine.Core.Helpers;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Configuration;
using MinigameEngine.Infrastructure.Interface;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V2;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Network.ApiRequests;
using Slots.Common.Slot;
using Slots.Common.Slot.Model;
using Slots.Common.Utils;

namespace TelmeRia.Minigame.MiniGamePluginV3
{
    /// <summary>
    /// Pins the response type to plain BonusLevelResponse for games that need no specialised server
    /// payload; it only passes the constructor arguments through.
    /// </summary>
    public abstract class MiniGamePluginV3 : MiniGamePluginV3<BonusLevelResponse>
    {
        protected MiniGamePluginV3(int subGameId, IGameService gameService, MinigameStartParams startParams, SlotsGame game)
                        : base(subGameId, gameService, startParams, game)
        {

        }
    }
    public abstract class MiniGamePluginV3<TBonusResponse, TCustomConfig> : MiniGamePluginV3<TBonusResponse>
        where TBonusResponse : BonusLevelResponse
        where TCustomConfig : ICustomGameConfig, new()
    {
        /// <summary>
        /// Set once in the constructor and never replaced.
        /// </summary>
        protected TCustomConfig CustomConfig { get; }

        protected MiniGamePluginV3(int subGameId, IGameService gameService, MinigameStartParams startParams, SlotsGame game)
            : base(subGameId, gameService, startParams, game)
        {
            var configManager = new SingleEngineConfigManager(game);
            // Keyed by subGameId, so each sub-game reads its own settings. The base constructor
            // has already finished here, so nothing the base does during construction can see
            // CustomConfig.
            CustomConfig = configManager.LoadCustomConfig<TCustomConfig>(subGameId);
        }
    }
}
