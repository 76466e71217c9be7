/*
 * HTTP handler that long-clicks the element found by searchQuery. It answers 400 with a message
 * when that parameter is absent, and OK with 200 once the wrapper call finishes.
 */
using System.Threading.Tasks;
using HttpServer.HttpCommands;
using AutomationApi.Wrapper;
using HttpServer.Response;

namespace AutomationApi.API.Handlers
{
    class ElementLongClickHttpCommand : IHttpCommandHandler
    {
        private const int ProblemWithRecievedDataRestCode = 400;
        private const string SearchQuery = "searchQuery";

        private readonly ISceneWrapper _wrapper;

        public ElementLongClickHttpCommand(ISceneWrapper wrapper)
        {
            _wrapper = wrapper;
        }

        public async Task Handle(ITestContext context)
        {
            if (!context.Query.ContainsKey(SearchQuery))
            {
                context.SendAsJson("There is no SearchQuery in request", ProblemWithRecievedDataRestCode);
                return;
            }

            await _wrapper.ElementLongClick(context.Query[SearchQuery]);

            context.SendAsJson(ResponseUtils.Ok, 200);
        }
    }
}
