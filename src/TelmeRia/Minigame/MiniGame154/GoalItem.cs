using Monosyne.Components;
using Monosyne.Ext;

namespace TelmeRia.Minigame.MiniGame154
{
    /// <summary>
    /// The goal mark of the crystal games' progress bar (MiniGame154, MiniGame185's third shop): like the
    /// multiplier marks (MultiplierItem) it holds the amount the bar must reach and plays its "anim" state when
    /// the bar passes it. The dialog scene is the pick dialog shown beside it.
    /// </summary>
    public class GoalItem : IMinigameItem
    {
        public int Value { get; set; }
        public GameComponent Scene { get; set; }
        public GameComponent DialogScene { get; set; }

        public GoalItem(int value, int maxAmount)
        {
            Value = value;
        }

        public void Activate()
        {
            Scene.PostStateMachineEvent("anim");
        }
    }
}
