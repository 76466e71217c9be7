/*
 * Tile collection for the tiered feature. It creates level-aware tiles, applies one level to all
 * of them, and builds a flashing sequence for a level change.
 */
using Monosyne.Components;
using TelmeRia.Slot.Components.BreakingTiles;
using ReelsEngine.V2ToV3Migration;
using System.Collections.Generic;
using Monosyne.Actions.Interval;
using TelmeRia.Slot.Actions;

namespace TelmeRia.Slot.Slot.Slot171.BreakingTiles
{
    internal class Slot171TileItems : BaseTileItems<ITileItemWithLevel>, ITileItemsWithLevel
    {
        protected override ITileItemWithLevel GetTile(GameComponent gameScene, ReelsEngine.IReelsConfig reelConfig,
            int position, GameComponent scene, GameComponent sceneUpper, ISoundPlayerWrapper sound)
        {
            // Each tile gets a new sound wrapper built from the root of the wrapper passed in.
            return new Slot171TileItem(gameScene, reelConfig, position, scene, sceneUpper,
                SoundPlayerWrapperBuilder.ToSoundWrapper(sound.Root));
        }

        public void SetLevel(int level)
        {
            foreach (var tile in Tiles)
                tile.SetLevel(level);
        }

        /// <summary>
        /// The level is applied when the sequence is built, not when it runs.
        /// </summary>
        public AbstractIntervalAction GetNewLevelAnimation(int level)
        {
            var actions = new List<AbstractIntervalAction>();

            SetLevel(level);
            // Two cycles of Reset, a 500 ms wait, Hide and another 500 ms wait, then a last Reset.
            // That makes 2000 ms of waiting in all, ending on Reset.
            for(int i = 0; i < 2; i++)
            {
                actions.Add(new Monosyne.Actions.FuncIntervalAction(Reset));
                actions.Add(new DelayAction(500));
                actions.Add(new Monosyne.Actions.FuncIntervalAction(Hide));
                actions.Add(new DelayAction(500));
            }
            actions.Add(new Monosyne.Actions.FuncIntervalAction(Reset));

            return new SequenceInterval(actions);
        }
    }
}
