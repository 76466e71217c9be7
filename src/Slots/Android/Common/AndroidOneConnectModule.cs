/*
 * An Autofac module that adds Android-specific browser, session-storage, connection and
 * external-browser registrations on top of those from the shared base module.
 */
using System.Threading.Tasks;
using Autofac;
using Browser.Ng;
using Browser.Ng.Android;
using Browser.Ng.Dialogs;
using ZALVETIA.Common.BootstrapperModules;
using OneConnect;
using OneConnect.Session;

namespace Slots.Android.Common
{
    public class AndroidOneConnectModule : OneConnectModuleBase
    {
        private readonly TaskScheduler _taskScheduler;

        public AndroidOneConnectModule(TaskScheduler taskScheduler)
        {
            _taskScheduler = taskScheduler;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // Base registrations run first, so the registrations below take precedence for the
            // same services under Autofac's default rule that the last registration wins.
            base.Load(builder);

            builder.RegisterType<AndroidBrowserPlatformService>().As<IBrowserPlatformServices>();
            // One session-storage instance, created here under the given name, is handed to every
            // consumer.
            builder.RegisterInstance(new SessionStorage<OneSession>("OneConnectSessions")).As<ISessionStorage<OneSession>>();
            // Each resolution wraps the resolved REST client in a decorator bound to the scheduler
            // passed to this module's constructor.
            builder.Register(c => new OneConnectActiveObjectDecorator(c.Resolve<RestOneConnect>(), _taskScheduler)).As<IOneConnect>();
            builder.RegisterType<AndroidExternalBrowser>().As<IExternalBrowser>();
        }
    }
}
