/*
 * Tile that can take a level. SetLevel only rewrites the base tile's show and animation state
 * names to level-specific ones, so the change appears the next time the tile shows or animates.
 * Highlight posts a level-specific restore state to the upper scene at once.
 */
using TelmeRia.Slot.Slot.Slot154.BreakingTiles;
using Monosyne.Ext;
using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot171.BreakingTiles
{
    internal class Slot171TileItem : Slot154TileItem, ITileItemWithLevel
    {
        public Slot171TileItem(GameComponent gameScene, IReelsConfig reelConfig, int position, GameComponent scene,
            GameComponent upperScene, ISoundPlayerWrapper sound)
            : base(gameScene, reelConfig, position, scene, upperScene, sound)
        {
        }

        public void Highlight(int level)
        {
            _upperScene.PostStateMachineEvent($"restore_{level}");
        }

        public void SetLevel(int level)
        {
            // Level 2, for example, gives "level_2" and "anim_2".
            _showState = $"level_{level}";
            _animState = $"anim_{level}";
        }
    }
}
