/*
 * Tile factory for the breaking-tiles board. It creates a Slot154TileItem for each position,
 * building a new sound wrapper from the given sound's root instead of passing the wrapper through.
 */
using TelmeRia.Slot.Components.BreakingTiles;
using Monosyne.Components;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot154.BreakingTiles
{
	internal class Slot154TileItems : BaseTileItems<ITileItem>
	{
		protected override ITileItem GetTile(GameComponent gameScene, IReelsConfig reelConfig, int position, GameComponent scene,
            GameComponent sceneUpper, ISoundPlayerWrapper sound)
		{
			return new Slot154TileItem(gameScene, reelConfig, position, scene, sceneUpper,
                SoundPlayerWrapperBuilder.ToSoundWrapper(sound.Root));
		}
	}
}
