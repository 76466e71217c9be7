// Stand-in for the engine's Monosyne.Scene.V3.StreamingNode: a sound streamed from a file, by name, played through
// its player; no sound is heard.
namespace Monosyne.Scene.V3
{
    public class StreamingNode : SoundPlayerNode
    {
        public StreamingNode(Game game) : base(game)
        {
        }

        public string SoundName { get; set; }
    }
}
