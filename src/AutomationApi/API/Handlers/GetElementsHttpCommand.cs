/*
 * HTTP handler that returns whatever the scene wrapper finds for the searchQuery parameter as JSON
 * with status 200; the lookup is awaited before the reply is serialised.
 */
using System.Threading.Tasks;
using HttpServer.HttpCommands;
using AutomationApi.API.Dto;
using AutomationApi.Wrapper;
using HttpServer.Response;

namespace AutomationApi.API.Handlers
{
    class GetElementsHttpCommand : IHttpCommandHandler
    {
        private const string SearchQuery = "searchQuery";

        private readonly ISceneWrapper _wrapper;

        public GetElementsHttpCommand(ISceneWrapper wrapper)
        {
            _wrapper = wrapper;
        }

        public async Task Handle(ITestContext context)
        {
            var response = await _wrapper.GetElements(context.Query[SearchQuery]);

            context.SendAsJson(response, 200);
        }
    }
}
