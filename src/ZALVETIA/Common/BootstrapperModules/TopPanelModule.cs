using System;
using Autofac;
using Autofac.Core;
using InAppPurchases;
using Slots.Common.Config;
using Slots.Common.Network.Lobby;
using Slots.Common.PaymentsV2;
using Telrania.Serialization;
using UserService.Authorization;
using ZALVETIA.Common.Bootstrapper;
using ZALVETIA.Common.Model.Payment;
using ZALVETIA.Common.UserInterface.TopPanel;

namespace ZALVETIA.Common.BootstrapperModules
{
    /// <summary>
    /// The top panel's controller with the user's status request, and the payments it buys through: the facade over
    /// the store's payment service (which the platform registers with its store and verifier) and its recovery (again
    /// every minute while a payment is left unverified: this build's value), the payment pages and the payment requests
    /// on the API server, and the payments' factory, context and storage (in the key-value storage folder).
    /// </summary>
    public class TopPanelModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            Uri Server(IComponentContext c) => new Uri(c.Resolve<DynamicConfig>().GetValue<string>("servers:api_server"));
            builder.Register(c => new UserStatusRequest(c.Resolve<AuthorizedHttpServiceDecorator>(), c.Resolve<IDtoFormatter>(), Server(c)));
            builder.Register(c => new PaymentServerRequests(c.Resolve<AuthorizedHttpServiceDecorator>(), c.Resolve<IDtoFormatter>(), Server(c)))
                .SingleInstance();
            builder.RegisterGeneric(typeof(PaymentContext<,>)).SingleInstance();
            builder.RegisterGeneric(typeof(PaymentFactory<,>)).As(typeof(IPaymentFactory<,>)).SingleInstance();
            builder.RegisterGeneric(typeof(PaymentStorage<,>)).As(typeof(IPaymentStorage<,>)).SingleInstance()
                .WithParameter(new ResolvedParameter((p, c) => p.Name == "folder",
                    (p, c) => c.Resolve<BootstrapperBase>().EarlyBootstrapper.GetKeyValueStoragePath()));
            builder.Register(c => new PaymentRecoverySettings(true, 60));
            builder.RegisterType<PaymentRecoveryService>().As<IPaymentRecoveryService>().SingleInstance();
            builder.RegisterType<PaymentPageProvider>().As<IPaymentPageProvider>().SingleInstance();
            builder.RegisterType<PaymentFacade>().As<IPaymentFacade>().SingleInstance();
            builder.RegisterType<TopPanelController>().SingleInstance();
        }
    }
}
