// Stands in for HttpServer's command handler: the code that answers one route and method.
using System.Threading.Tasks;
using HttpServer.Response;

namespace HttpServer.HttpCommands
{
    public interface IHttpCommandHandler
    {
        Task Handle(ITestContext context);
    }
}
