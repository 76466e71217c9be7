/*
 * Timing handler that runs the wrapper's element lookup for searchQuery amount times in sequence,
 * discards the results and replies with the elapsed milliseconds as text.
 */
using System.Diagnostics;
using HttpServer.HttpCommands;
using AutomationApi.Wrapper;
using HttpServer.Response;
using System.Threading.Tasks;

namespace AutomationApi.API.Handlers.Performance
{
    class PerfomanceTestElementsCommand:IHttpCommandHandler
    {
        private const string SearchQuery = "searchQuery";
        private readonly ISceneWrapper _wrapper;
        private const string Amount = "amount";

        public PerfomanceTestElementsCommand(ISceneWrapper wrapper)
        {
            _wrapper = wrapper;
        }

        public async Task Handle(ITestContext context)
        {
            // The stopwatch starts before amount is parsed, so the reported time includes parsing;
            // an amount of zero or less runs no lookups.
            var watch = Stopwatch.StartNew();

            var amount = int.Parse(context.Query[Amount]);
            for (int i = 0; i < amount; i++)
            {
                var response = await _wrapper.GetElements(context.Query[SearchQuery]);
            }
            context.SendAsJson($"Test done {watch.ElapsedMilliseconds}", 200);
        }
    }
}
