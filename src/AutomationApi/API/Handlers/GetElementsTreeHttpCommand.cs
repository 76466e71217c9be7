/*
 * HTTP handler that serialises the scene tree returned by the wrapper's GetElemetsTree and sends
 * it as JSON with status 200.
 */
using HttpServer.HttpCommands;
using AutomationApi.Wrapper;
using HttpServer.Response;
using System.Threading.Tasks;

namespace AutomationApi.API.Handlers
{
    class GetElementsTreeHttpCommand : IHttpCommandHandler
    {
        private readonly ISceneWrapper _wrapper;

        public GetElementsTreeHttpCommand(ISceneWrapper wrapper)
        {
            _wrapper = wrapper;
        }

        public async Task Handle(ITestContext context)
        {
            var sceneDto = await _wrapper.GetElemetsTree();
            context.SendAsJson(sceneDto, 200);
        }
    }
}
