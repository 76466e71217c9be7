/*
 * Turns a set of fast-cash wins into one timed action. It marks each win's symbol with a yellow
 * line and records the reel, row and icon id under it, all in a single AnimationLinesDataItem.
 * BuildLineAnimation then sequences four steps: stop the start-spin sound, start every marked
 * icon's animation along with the first icon's sound, blink and clear the lines, and stop the
 * animations and that sound. Every helper reads only animationData[0].
 */
using TelmeRia.Core.BaseGame;
using static TelmeRia.Core.BaseGame.ActionPlans;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using Monosyne;
using Monosyne.Actions.Interval;
using System.Collections.Generic;
using System.Linq;
using Line = TelmeRia.Core.ReelNetAPI.Line;
using ActionLine = TelmeRia.Core.BaseGame.ActionPlans.Line;

namespace TelmeRia.Slot.Slot.Slot77
{
	internal class JekyllsJackpotFastCashLineAnimator
	{
		private readonly TelmeRia.Core.ReelEngine _engine;
		private readonly ILineModel _lineModel;
		private readonly string _animationName;
		private readonly IReelsLinesObject _lineRenderer;

		/// <summary>
		/// Number of blinks passed to ActionLine.Blink; a subclass may override it.
		/// </summary>
		protected virtual int BlinkIterations
		{
			get { return 3; }
		}

		public JekyllsJackpotFastCashLineAnimator( TelmeRia.Core.ReelEngine engine, ILineModel lineModel, string animationName, IReelsLinesObject lineRenderer )
		{
			_engine = engine;
			_lineModel = lineModel;
			_animationName = animationName;
			_lineRenderer = lineRenderer;
		}

		/// <summary>
		/// Needs at least one line, because the start and stop steps take the sound from
		/// IconsBatch[0]; the action plan builder only calls it with a non-empty list.
		/// </summary>
		public AbstractIntervalAction BuildFastCashLineAnimation( List<Line> winLines, List<List<int>> viewReels, IReelSoundModel soundModel, ISpinConfig config )
		{
			AnimationLinesData animationData = new AnimationLinesData();
			AnimationLinesDataItem animationDataItem = new AnimationLinesDataItem();

			foreach( int iconIndex in winLines.Select(line => line.IconsIndexes[0]) )
			{
				animationDataItem.LinesBatch.Add( new ColoringLine( Color.Yellow, _lineModel.GetSymbolBoundLine( iconIndex ).Line ) );

				// Icon indexes run row by row across the reels: with 5 reels, index 13 gives reel
				// 3 and row 2, so viewReels[3][2] holds the icon id shown there.
				int reel = iconIndex % viewReels.Count;
				int line = iconIndex / viewReels.Count;

				int iconId = CorrectIconId( viewReels[ reel ][ line ] );

				animationDataItem.IconsBatch.Add( new IconIndex( reel, line, iconId, true ) );
			}

			animationData.Add( animationDataItem );

			return BuildLineAnimation( animationData, soundModel, config.BlinkDuration );
		}

		/// <summary>
		/// Identity hook that lets a subclass map the id read from the view before it is stored in
		/// the icon batch and used to pick the sound.
		/// </summary>
		protected virtual int CorrectIconId( int iconIndex )
		{
			return iconIndex;
		}

		private AbstractIntervalAction StartLineAnimations( AnimationLinesData animationData, float blinkDuration )
		{
			List< AbstractIntervalAction > interval = new List< AbstractIntervalAction >();

			// With no lines this returns an empty sequence, so only the icon start and stop steps
			// remain.
			if( animationData[ 0 ].LinesBatch.Count > 0 )
			{
				interval.Add( ActionLine.AddLinesToDraw( _lineRenderer, animationData[ 0 ].LinesBatch ) );
				interval.Add( ActionLine.Blink( _lineRenderer, blinkDuration, BlinkIterations ) );
				interval.Add( ActionLine.ClearLines( _lineRenderer ) );
			}

			return new SequenceInterval( interval );
		}

		private AbstractIntervalAction StartAnimationOnIcon( AnimationLinesData animationData )
		{
			List<AbstractIntervalAction> startAnimationActions = animationData[ 0 ].IconsBatch.Select( iconIndex => ActionLine.StartAnimationOnIcon( _engine, iconIndex.Reel, iconIndex.Line, _animationName ) ).ToList();

			// Only one sound plays even when several icons animate; it belongs to the first batch
			// entry.
			startAnimationActions.Add( Sounds.Play( _engine.IconModel.GetIconSound( animationData[ 0 ].IconsBatch[ 0 ].DrawableIndex ) ) );

			return new ParallelInterval( startAnimationActions );
		}

		private AbstractIntervalAction StopAnimationOnIcon( AnimationLinesData animationData )
		{
			List<AbstractIntervalAction> stopAnimationActions = animationData[ 0 ].IconsBatch.Select( iconIndex => ActionLine.StopAnimationOnIcon( _engine, iconIndex.Reel, iconIndex.Line, _animationName ) ).ToList();

			stopAnimationActions.Add( Sounds.Stop( _engine.IconModel.GetIconSound( animationData[ 0 ].IconsBatch[ 0 ].DrawableIndex ) ) );

			return new ParallelInterval( stopAnimationActions );
		}

		/// <summary>
		/// The steps run in order, so the icons keep animating throughout the blink and stop only
		/// after the lines are cleared.
		/// </summary>
		private AbstractIntervalAction BuildLineAnimation( AnimationLinesData animationData, IReelSoundModel soundModel, float blinkDuration )
		{
			return new SequenceInterval( new List<AbstractIntervalAction>
			{
				Sounds.Stop( soundModel.GetStartSpinSound() ),
				StartAnimationOnIcon( animationData ),
				StartLineAnimations( animationData, blinkDuration ),
				StopAnimationOnIcon( animationData )
			} );
		}
	}
}
