/*
 * Registers the websocket library's services with Autofac and routes the library's logging into
 * XLog. Settings, proxy provider, traits, random source and security settings are single shared
 * instances. Hashing, socket factories, HTTP clients, websockets and message clients are created
 * anew for each dependency.
 */
using Autofac;
using ZALVETIA.Common.Bootstrapper;
using WebSockets;
using WebSockets.Sockets;

namespace BrivaRix.Common.BootstrapperModules
{
    public class WebSocketsModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Assigns a static factory, so it takes effect as soon as the module loads and applies
            // to every logger the library creates afterwards, not only to those resolved from this
            // container.
            LogManager.LoggerFactoryFunc = tag => new WebSocketXLogTarget(tag);

            builder.RegisterType<LantavexWebSocketMessageClientSettings>()
                .As<IWebSocketMessageClientSettings>()
                .SingleInstance();

            builder.RegisterType<HttpProxyProvider>()
                .As<IHttpProxyProvider>()
                .SingleInstance();
            
            builder.RegisterType<SHA1>()
                .As<ISHA1Hash>()
                .InstancePerDependency();

            builder.RegisterType<SocketFactory>()
                .As<ISocketFactory>()
                .InstancePerDependency();

            // ExternallyOwned means the container does not dispose these instances, so whoever
            // resolves them must dispose them.
            builder.RegisterType<CustomHttpClient>()
                .As<ICustomHttpClient>()
                .InstancePerDependency()
                .ExternallyOwned();

            builder.RegisterType<ClientWebSocket>()
                .As<IClientWebSocket>()
                .InstancePerDependency()
                .ExternallyOwned()
                .NotUniquePerMoment();

            builder.RegisterType<WebSocketMessageClient>()
                .As<IWebSocketMessageClient>()
                .InstancePerDependency()
                .ExternallyOwned()
                .NotUniquePerMoment();

            builder.RegisterType<WebSocketTraits>()
                .As<IWebSocketTraits>()
                .SingleInstance();

            builder.RegisterType<SimpleWebSocketRandom>()
                .As<IWebSocketRandom>()
                .SingleInstance();

            builder.RegisterType<WebSocketSecuritySettings>()
                .As<IWebSocketSecuritySettings>()
                .SingleInstance();
        }
    }
}
