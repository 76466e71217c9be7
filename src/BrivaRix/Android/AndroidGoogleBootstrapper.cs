using Autofac;
using InAppPurchases;
using InAppPurchases.GooglePlay;
using Monosyne;
using Slots.Android.Google;
using Slots.Android.Google.AppsFlyer;
using Slots.Android.Google.Payments;
using Slots.Common;
using Slots.Common.AppsFlyer;
using Slots.Common.Authentication.Flow;
using Slots.Common.GoogleAdWords;
using Slots.Common.PaymentsV2;
using Slots.Common.PaymentsV2.NPS;
using ZALVETIA.Common.Bootstrapper;

namespace BrivaRix.Android
{
    /// <summary>
    /// The Google Play build: Play store marketplace and billing, AppsFlyer and AdWords install
    /// tracking, and the Facebook Messenger link.
    /// </summary>
    public class AndroidGoogleBootstrapper : AndroidBootstrapper
    {
        public AndroidGoogleBootstrapper(MainActivity activity, EarlyBootstrapper earlyBootstrapper)
            : base(activity, earlyBootstrapper)
        {
        }

        protected override void RegisterVendorServices(ContainerBuilder builder, Game game)
        {
            builder.Register<IApplicationMarketplace>(c => new AndroidGoogleApplicationMarketplace(c.Resolve<Slots.Android.Common.AndroidErrorEventStream>(), _applicationContext))
                .SingleInstance();

            builder.Register<IFacebookMessengerController>(c => new AndroidFacebookMessengerController(_applicationContext, c.Resolve<Slots.Common.Config.DynamicConfig>()))
                .SingleInstance();

            builder.RegisterType<AppsFlyerGoogleService>().As<IAppsFlyerService>().As<AppsFlyerBase>().SingleInstance();
            // The login tracking carries the id AppsFlyer gave this install.
            builder.Register(c => new LoginTrackingBaseParams { AppFlyerId = c.Resolve<AppsFlyerBase>().AppsflyerId }).SingleInstance();

            builder.Register<Slots.Common.GoogleAdWords.BaseGoogleAdWords>(c => new Slots.Android.Google.GoogleAdWords.GoogleAdWords(_applicationContext, c.Resolve<Slots.Common.Config.DynamicConfig>()))
                .SingleInstance();

            builder.RegisterType<GoogleUpdateTransactionRequestProvider>().As<Slots.Common.PaymentsV2.IUpdateTransactionRequestProvider>().SingleInstance();

            // One observer and one billing connection serve every Play store purchase.
            builder.RegisterType<GooglePlayPurchaseObserver>().AsSelf().As<IGooglePlayPurchaseObserver>()
                .As<IPaymentObserver<GooglePlayPurchase, PaymentExtra>>().SingleInstance();
            builder.Register(c => new GooglePlayBillingService(_activity, c.Resolve<IGooglePlayPurchaseObserver>())).SingleInstance();
            builder.RegisterType<GooglePlayPurchaseService<PaymentExtra>>().As<IPurchaseService<GooglePlayPurchase, PaymentExtra>>().SingleInstance();
            // A product is an in-app one unless its name says it is a subscription; the server verifies the purchases.
            builder.RegisterType<SkuTypeProviderStub>().As<ISkuTypeProvider>().SingleInstance();
            builder.RegisterType<PaymentVerifier<GooglePlayPurchase>>().As<IPaymentVerifier<GooglePlayPurchase, PaymentExtra>>().SingleInstance();
            builder.RegisterType<PaymentService<GooglePlayPurchase, PaymentExtra>>().As<IPaymentService<PaymentExtra>>().As<IPaymentService>()
                .SingleInstance();
        }

        /// <summary>
        /// AdWords is initialized and reports the install along with AppsFlyer.
        /// </summary>
        protected override void TrackInstall()
        {
            base.TrackInstall();

            var adWords = Container.Resolve<BaseGoogleAdWords>();
            adWords.Initialize();
            adWords.ReportInstall();
        }
    }
}
