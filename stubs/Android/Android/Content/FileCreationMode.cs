// Stands in for Android.Content.FileCreationMode: who may read a settings file.
namespace Android.Content
{
    public enum FileCreationMode
    {
        Private = 0,
        WorldReadable = 1,
        WorldWriteable = 2,
        Append = 32768,
    }
}
