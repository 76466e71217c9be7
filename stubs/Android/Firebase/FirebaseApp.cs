// Stands in for Firebase.FirebaseApp: the app's Firebase, set up from its context.
using Android.Content;

namespace Firebase
{
    public class FirebaseApp : Java.Lang.Object
    {
        private static FirebaseApp _instance;

        public static FirebaseApp Instance => _instance;

        public static FirebaseApp InitializeApp(Context context) => _instance ?? (_instance = new FirebaseApp());
    }
}
