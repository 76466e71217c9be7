/*
 * Adds per-reel fast-cash icons to the standard icon model. The constructor looks up a static and
 * an animated node for each reel in the icons scene, wraps them, and collects the animation
 * actions of the animated ones. Icon falls back to these nodes and GetIconSound falls back to icon
 * 0's sound when the base lookup returns null.
 */
using TelmeRia.Slot.SlotCommon;
using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using ReelsEngine.V2ToV3Migration.Wrapper;

namespace TelmeRia.Slot.Slot.Slot77
{
	internal class JekyllsJackpotIconModel : RightIconModel
	{
		private readonly AbstractNode[] _iconFastCash;
		private readonly AbstractNode[] _animFastCash;

		public JekyllsJackpotIconModel( AbstractNode iconsScene, GameComponent soundsScene, IGraphicsSlotParams slotParams, IIconNameConvention nameConvention ) 
			: base( iconsScene, soundsScene, nameConvention, new[] { slotParams.ResourceConvention.AnimationName } )
		{
			_iconFastCash = new AbstractNode[ slotParams.ReelCount ];
			_animFastCash = new AbstractNode[ slotParams.ReelCount ];

			for( int i = 0; i < slotParams.ReelCount; i++ )
			{
				// The node ids carry the reel number, so each reel has its own copy whose value
				// text can differ.
				_iconFastCash[ i ] = WrapIcon( iconsScene.FindById< AbstractNode >( string.Format( "icon_0_reel_{0}", i ) ) ) as AbstractNode;
				_animFastCash[ i ] = WrapIcon( iconsScene.FindById< AbstractNode >( string.Format( "anim_0_reel_{0}", i ) ) ) as AbstractNode;

				CollectActions( _animFastCash[ i ], slotParams.ResourceConvention.AnimationName, -1 );
			}
		}

		public override GameComponent Icon( int iconIndex, bool animated, int reelIndex = 0 )
		{
			GameComponent icon = base.Icon( iconIndex, animated, reelIndex );

			if( icon == null )
			{
				// Used when the base model has no icon for the index; reelIndex must then lie
				// within 0 to ReelCount - 1.
				icon = animated ? _animFastCash[ reelIndex ] : _iconFastCash[ reelIndex ];
			}

			return icon;
		}

		public override ISoundPlayerWrapper GetIconSound( int iconIndex )
		{
			// Any icon without its own sound plays icon 0's sound.
			return base.GetIconSound( iconIndex ) ?? base.GetIconSound( 0 );
		}
	}
}
