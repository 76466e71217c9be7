/*
 * Public test plugin for a game. It hands the base plugin a GameWrapper rooted at the game itself.
 */
using System.Collections.Generic;
using AutomationApi.Plugins;
using AutomationApi.V3.API;
using AutomationApi.V3.Wrapper;
using HttpListener.Contract;
using HttpListener.Contract.HttpCommands;
using HttpServer;
using HttpServer.HttpCommands;

namespace AutomationApi.V3.Plugins
{
    public class MonosyneTestPluginV3 : AbstractMonosyneTestPlugin
    {
        private readonly Dictionary<HttpCommand, IHttpCommandHandler> _api;

        public MonosyneTestPluginV3(Monosyne.Game game)
            : base(new GameWrapper(game))
        {
        }
    }
}
