/*
 * Builds the HTTP route table for the test API. Each route pairs a path and an HTTP method with a
 * handler. All handlers share the same scene wrapper, so every request acts on one game scene. The
 * constructor first checks that the running Monosyne release matches this API's major and minor
 * version. An incompatible engine therefore fails when the plugin is created, not on the first
 * request. The host reads the finished table through GetHandlersForRegistration.
 */
namespace AutomationApi.Plugins
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using API.Handlers;
    using API.Handlers.Performance;
    using AutomationApi.Wrapper;

    using Monosyne;

    using HttpHandlers = HttpServer.HttpCommands.IHttpCommandHandler;

    using HttpListener.Contract.HttpCommands;

    using HttpServer.AutomationApi.Plugins;
    using HttpServer.HttpCommands;

    

    public class AbstractMonosyneTestPlugin : ITestPlugin
    {
        private readonly Dictionary<HttpCommand, HttpHandlers> _api;

        internal AbstractMonosyneTestPlugin(ISceneWrapper wrapper)
        {
            // Runs before any handler is created, so on a mismatch the NotSupportedException
            // leaves no half-built plugin.
            TryMonosyneVersion();

            _api = new Dictionary<HttpCommand, HttpHandlers>();

            _api.Add(new HttpCommand("/element/click", HttpMethod.Post.ToString()), new ElementClickHttpCommand(wrapper));
            _api.Add(new HttpCommand("/element/longClick", HttpMethod.Post.ToString()), new ElementLongClickHttpCommand(wrapper));
            _api.Add(new HttpCommand("/element/swipe", HttpMethod.Post.ToString()), new ElementSwipeHttpCommand(wrapper));
            _api.Add(new HttpCommand("/element/drag", HttpMethod.Post.ToString()), new ElementDragHttpCommand(wrapper));
            _api.Add(new HttpCommand("/elements", HttpMethod.Get.ToString()), new GetElementsHttpCommand(wrapper));
            _api.Add(new HttpCommand("/element", HttpMethod.Patch.ToString()), new PathchElementHttpCommand(wrapper));
            _api.Add(new HttpCommand("/elements-tree", HttpMethod.Get.ToString()), new GetElementsTreeHttpCommand(wrapper));

            _api.Add(new HttpCommand("/performance/elements", HttpMethod.Get.ToString()), new PerfomanceTestElementsCommand(wrapper));
            _api.Add(new HttpCommand("/performance/elements-tree", HttpMethod.Get.ToString()), new PerfomanceTestElementsTreeCommand(wrapper));
        }

        /// <inheritdoc />
        ///
        /// <summary>Gets a handlers for registration.</summary>
        ///
        /// <returns>An enumerator that allows foreach to be used to process handlers for registration in this
        /// collection.</returns>

        public IEnumerable<KeyValuePair<HttpCommand, HttpHandlers>> GetHandlersForRegistration()
        {
            // ToArray returns a snapshot, so callers cannot add or remove routes through the
            // returned sequence.
            return _api.ToArray();
        }

        private void TryMonosyneVersion()
        {
            var monosyneTestApiVersion = AutomationApi.Version.Value;
            var monosyneVersion = Monosyne.Version.Value;
            // Only major and minor are compared. For example, an API at 3.8 accepts Monosyne 3.8
            // with any build or revision. The same API rejects 3.9 or 4.8.
            if (monosyneTestApiVersion.Major != monosyneVersion.Major
                || monosyneTestApiVersion.Minor != monosyneVersion.Minor)
            {
                throw new NotSupportedException(
                    $"Monosyne {monosyneVersion} is not supported. " +
                    $"Expecting Monosyne {monosyneTestApiVersion.Major}.{monosyneTestApiVersion.Minor}.*"
                );
            }
        }
    }
}
