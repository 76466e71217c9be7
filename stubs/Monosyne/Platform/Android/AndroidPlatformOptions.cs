// Stand-in for the engine's Monosyne.Platform.Android.AndroidPlatformOptions: how the activity sets up the platform.
namespace Monosyne.Platform.Android
{
    public class AndroidPlatformOptions
    {
        public int OpenGlEsVersion { get; set; }

        /// <summary>The screen the game view has, in pixels.</summary>
        public DisplayMode DisplayMode { get; set; } = new DisplayMode(1920, 1080, new DisplayCutout());

        /// <summary>The folder that holds the app's assets: "assets" beside the program.</summary>
        public string AssetsDirectory { get; set; } = System.IO.Path.Combine(System.AppContext.BaseDirectory, "assets");
    }
}
