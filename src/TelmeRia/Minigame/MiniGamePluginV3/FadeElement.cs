using MinigameEngine.Infrastructure.Interface;
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;

namespace TelmeRia.Minigame.MiniGamePluginV3
{
    /// <summary>
    /// The dim the minigame engine lays under a popup round: a fade node whose fade is the dim's
    /// share (0 to 1).
    /// </summary>
    public class FadeElement : IFadeElement
    {
        private readonly FadeNode _node;

        public FadeElement(Game game)
        {
            _node = new FadeNode(game);
        }

        public float Fade
        {
            get => _node.Fade;
            set => _node.Fade = value;
        }

        public int DrawOrder
        {
            get => _node.DrawOrder;
            set => _node.DrawOrder = value;
        }

        public GameComponent SceneElement => _node;

        public void Dispose()
        {
            _node.Dispose();
        }
    }
}
