// Stand-in for the engine's Monosyne.Version: the engine's version, which the automation API checks (major and
// minor) against its own when it starts.
namespace Monosyne
{
    public static class Version
    {
        public const string Text = "3.8.0.0";

        public static readonly System.Version Value = new System.Version(Text);
    }
}
