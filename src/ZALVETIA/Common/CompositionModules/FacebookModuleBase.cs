using System;
using Autofac;
using Facebook.Common;
using Slots.Common.Config;

namespace ZALVETIA.Common.CompositionModules
{
    /// <summary>
    /// The platform-independent part of the Facebook registrations: the settings, read from the
    /// "social" section of the dynamic config when they are first resolved.
    /// </summary>
    public abstract class FacebookModuleBase : Module
    {
        private readonly IDynamicConfig _dynamicConfig;

        protected FacebookModuleBase(IDynamicConfig dynamicConfig)
        {
            _dynamicConfig = dynamicConfig;
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(c => new FacebookSettings(
                    _dynamicConfig.GetValue<string>("social:fb_app_id"),
                    _dynamicConfig.GetValue<string>("social:fb_app_namespace"),
                    _dynamicConfig.GetValue<string>("social:fb_api_version"),
                    TimeSpan.FromSeconds(_dynamicConfig.GetValue<int>("social:fb_timeout_seconds")),
                    _dynamicConfig.GetValue<int>("social:fb_friends_limit"),
                    DataProcessingOptions.NotLimited,
                    _dynamicConfig.GetValue<string>("social:fb_client_token")))
                .SingleInstance();
        }
    }
}
