// Stands in for HttpListener.Contract's server: plugins' commands registered, then served until stopped.
using HttpServer.AutomationApi.Plugins;

namespace HttpListener.Contract
{
    public interface IHttpServer
    {
        void AddPlugin(ITestPlugin plugin);
        void Start();
        void Stop();
    }
}
