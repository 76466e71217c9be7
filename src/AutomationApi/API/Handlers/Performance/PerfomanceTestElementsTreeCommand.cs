/*
 * Timing handler that builds the scene tree amount times in sequence and replies with the total
 * elapsed milliseconds; a non-numeric amount makes Int32.Parse throw before any run.
 */
using System;
using HttpServer.HttpCommands;
using AutomationApi.Wrapper;
using HttpServer.Response;
using System.Diagnostics;
using System.Threading.Tasks;

namespace AutomationApi.API.Handlers.Performance
{
    class PerfomanceTestElementsTreeCommand : IHttpCommandHandler
    {
        private readonly ISceneWrapper _wrapper;
        private const string Amount = "amount";

        public PerfomanceTestElementsTreeCommand(ISceneWrapper wrapper)
        {
            _wrapper = wrapper;
        }

        public async Task Handle(ITestContext context)
        {
            Stopwatch testTime = Stopwatch.StartNew();
            int amount = Int32.Parse(context.Query[Amount]);

            // Each call is awaited before the next starts, so the time is the sum of sequential
            // runs.
            for (int i = 0; i < amount; i++)
            {
                await _wrapper.GetElemetsTree();
            }

            context.SendAsJson($"Test done in {testTime.ElapsedMilliseconds}", 200);
        }
    }
}
