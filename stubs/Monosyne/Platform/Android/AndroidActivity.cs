// Stand-in for the engine's Monosyne.Platform.Android.AndroidActivity: the activity that hosts the game. It makes
// the platform when created and the game when first resumed (the bootstrapping of the subclass's OnCreate is done
// by then), then starts the game.
using Android.App;
using Android.OS;

namespace Monosyne.Platform.Android
{
    public abstract class AndroidActivity : Activity
    {
        public IPlatform Platform { get; private set; }

        public Game Game { get; private set; }

        public virtual AndroidPlatformOptions CreatePlatformOptions() => new AndroidPlatformOptions();

        public abstract Game CreateGame(IPlatform platform);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Platform = new AndroidPlatform(this, CreatePlatformOptions());
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (Game != null) return;
            Game = CreateGame(Platform);
            Game.Run();
        }

        protected override void OnDestroy()
        {
            Game?.Terminate();
            base.OnDestroy();
        }
    }
}
