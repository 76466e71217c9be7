// Stands in for HttpServer's automation plugin: a set of commands the server registers.
using System.Collections.Generic;
using HttpListener.Contract.HttpCommands;
using HttpServer.HttpCommands;

namespace HttpServer.AutomationApi.Plugins
{
    public interface ITestPlugin
    {
        IEnumerable<KeyValuePair<HttpCommand, IHttpCommandHandler>> GetHandlersForRegistration();
    }
}
