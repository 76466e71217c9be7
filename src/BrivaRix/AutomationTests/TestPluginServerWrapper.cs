/*
 * Hosts the automation test HTTP plugin server on a loopback port for the game resolved from the
 * container. Every method carries Conditional("AUTOMATION_TESTS_BUILD"), so calls to it compile
 * away unless that symbol is defined where they are made.
 */
using System.Diagnostics;
using Autofac;
using AutomationApi.Migration.V3.Plugins;
using HttpListener.Contract;
using HttpServer;

namespace BrivaRix.AutomationTests
{
    public class TestPluginServerWrapper
    {
        private IHttpServer _server;

        [Conditional("AUTOMATION_TESTS_BUILD")]
        public void Initialize(IContainer container, HostingPlatform hostingPlatform, int port)
        {
            // The migration plugin serves both scene systems and the bridges between them.
            _server = new LoopbackHttpServer(port);
            _server.AddPlugin(new EvteroTestPluginMigrationV3(container.Resolve<Monosyne.Game>()));
        }

        [Conditional("AUTOMATION_TESTS_BUILD")]
        public void Start()
        {
            // Initialize must have run first, since _server is set only there.
            _server.Start();
        }

        [Conditional("AUTOMATION_TESTS_BUILD")]
        public void Stop()
        {
            // Null when the activity ends before the game was initialized.
            _server?.Stop();
        }
    }
}
