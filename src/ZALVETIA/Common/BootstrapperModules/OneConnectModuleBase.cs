using System.Globalization;
using Autofac;
using OneConnect;
using Slots.Common.Config;
using Slots.Common.DeviceInfo;

namespace ZALVETIA.Common.BootstrapperModules
{
    /// <summary>
    /// The platform-independent part of the OneConnect sign-in: its settings, read from the
    /// dynamic config when first resolved, and the REST client. The platform module adds the
    /// browser dialog, the session storage and the IOneConnect it hands out.
    /// </summary>
    public abstract class OneConnectModuleBase : Module
    {
        public const string ServerKey = "servers:one_connect_server";
        public const string RefreshUrlKey = "servers:one_connect_refresh_url";
        public const string ClientIdKey = "other:one_connect_client_id";

        protected override void Load(ContainerBuilder builder)
        {
            builder.Register<IOneConnectSettings>(c =>
                {
                    var config = c.Resolve<IDynamicConfig>();
                    return new OneConnectSettings(
                        config.GetValue<string>(ServerKey),
                        config.GetValue<string>(ClientIdKey),
                        c.Resolve<PlatformType>().ToString(),
                        config.GetValue<string>(RefreshUrlKey),
                        CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
                })
                .SingleInstance();

            builder.RegisterType<RestOneConnect>().AsSelf().SingleInstance();
        }
    }
}
