/*
 * Plugin entry point for games using the V2 scene graph. It wraps the game in the V2 GameWrapper
 * and hands that to the base plugin.
 */
using System.Collections.Generic;
using AutomationApi.Plugins;
using AutomationApi.V2.Wrapper;
using AutomationApi.Wrapper;
using HttpListener.Contract;
using HttpListener.Contract.HttpCommands;
using HttpServer.HttpCommands;
using Monosyne;

namespace AutomationApi.V2.Plugins
{
    public class MonosyneTestPluginV2 : AbstractMonosyneTestPlugin
    {
        private readonly Dictionary<HttpCommand, IHttpCommandHandler> _api;

        public MonosyneTestPluginV2(Game game) : base( new GameWrapper(game))
        {
        }
    }
}
