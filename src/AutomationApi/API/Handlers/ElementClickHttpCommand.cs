/*
 * HTTP handler that clicks the element matching searchQuery through the scene wrapper and replies
 * with the shared OK body and status 200.
 */
using System.Threading.Tasks;
using HttpServer.HttpCommands;
using AutomationApi.Wrapper;
using HttpServer.Response;

namespace AutomationApi.API.Handlers
{
    class ElementClickHttpCommand : IHttpCommandHandler
    {
        private const string SearchQuery = "searchQuery";

        private readonly ISceneWrapper _wrapper;

        public ElementClickHttpCommand(ISceneWrapper wrapper)
        {
            _wrapper = wrapper;
        }

        public async Task Handle(ITestContext context)
        {
            // The reply is sent only after the click completes; an exception from the wrapper
            // leaves Handle before any reply is sent.
            await _wrapper.ElementClick(context.Query[SearchQuery]);

            context.SendAsJson(ResponseUtils.Ok, 200);
        }
    }
}
