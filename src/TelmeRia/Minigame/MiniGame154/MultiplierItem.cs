/*
 * Holds an integer value for a minigame item; activating it sends "anim" to its own scene and
 * "default" to any previously set scene.
 */
using MinigameEngine;
using Monosyne.Components;
using Monosyne.Ext;

namespace TelmeRia.Minigame.MiniGame154
{
    public class MultiplierItem : IMinigameItem
    {
        public GameComponent PreviousScene { private get; set; }
        public int Value { get; set; }
        public GameComponent Scene { get; set; }

        public MultiplierItem(int value)
        {
            Value = value;
        }

        public void Activate()
        {
            Scene.PostStateMachineEvent("anim");
            // Skipped when no previous scene was assigned, such as on the first activation.
            PreviousScene?.PostStateMachineEvent("default");
        }
    }
}
