// Stand-in for the content system's ContentSystem.Scenes.SceneVersion: which generation of scene files a game's
// content is made of. The variants the parts wrote (Version3, v2, VERSION_1_0, ...) are pointed at these names.
namespace ContentSystem.Scenes
{
    public enum SceneVersion
    {
        /// <summary>The first scene files; the default of games that do not say.</summary>
        OLD_SCENE_VERSION,
        V2,
        V3,
        /// <summary>The scenes of the small slots.</summary>
        SmallSlot,
        /// <summary>The scene set the Slot31 family of slots share.</summary>
        Slot31Scene31
    }
}
