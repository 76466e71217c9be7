/*
 * Test plugin that hands its base a migration game wrapper, so the combined V2/V3 navigation and
 * conversion apply to the given game.
 */
using System.Collections.Generic;
using Monosyne.Scene.V2;
using AutomationApi.Plugins;
using HttpServer.HttpCommands;
using Monosyne;
using HttpListener.Contract.HttpCommands;
using AutomationApi.Migration.V3.Wrapper;

namespace AutomationApi.Migration.V3.Plugins {
    public class EvteroTestPluginMigrationV3 : AbstractMonosyneTestPlugin {
        readonly Dictionary<HttpCommand, IHttpCommandHandler> _api;
        public EvteroTestPluginMigrationV3(Game game) : base(new GameWrapperMigrationV3(game)) { }
    }
}
