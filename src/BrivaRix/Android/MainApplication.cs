/*
 * Application object that, at process start, initializes the Facebook SDK, installs the Appboy
 * notification factory and registers for Firebase Cloud Messaging. It also holds the MainActivity
 * slot that MainActivity fills and empties.
 */
namespace BrivaRix.Android
{
    using ZALVETIA.Android.Common.Notifications.Remote;
    using Common.Notifications.Remote;
    using global::Android.App;
    using global::Android.Runtime;


    [Application(Name = "com.telrania.lantavexcasino.BrivaRixApplication", Label = "BrivaRix", Icon = "@drawable/icon")]
    [MetaData("com.facebook.sdk.ApplicationId", Value = "YOUR_FACEBOOK_APP_ID")]
    public class MainApplication : global::Android.App.Application
    {
        /// <summary>
        /// The handle constructor Xamarin.Android needs to create the managed object for the
        /// Java-side application.
        /// </summary>
        public MainApplication(System.IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {

        }

        /// <summary>
        /// Set by MainActivity on create and resume and emptied on pause and destroy;
        /// IxroLixWidget.OpenPopup reads it.
        /// </summary>
        public MainActivity MainActivity { get; set; }

        public override void OnCreate()
        {
            // Runs before base.OnCreate, so the Facebook SDK is initialized before any activity is
            // created.
            Facebook.XA.AndroidFacebook.Initialize(this.ApplicationContext, "YOUR_FACEBOOK_APP_ID");

            base.OnCreate();
            Com.Appboy.Appboy.CustomAppboyNotificationFactory = new AndroidAppboyPushNotificationHandler();
            FirebaseCloudMessaging.Instance.Register(this);
        }
    }
}
