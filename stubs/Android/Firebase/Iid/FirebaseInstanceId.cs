// Stands in for Firebase.Iid.FirebaseInstanceId on a device with no reach to Google's services: a push token
// cannot be had.
namespace Firebase.Iid
{
    public class FirebaseInstanceId : Java.Lang.Object
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        public string GetToken(string authorizedEntity, string scope)
        {
            throw new Java.IO.IOException("SERVICE_NOT_AVAILABLE");
        }
    }
}
