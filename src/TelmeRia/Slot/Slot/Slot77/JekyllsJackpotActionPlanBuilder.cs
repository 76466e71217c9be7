/*
 * Extends the custom-bonus action plan so that each win presentation first plays a fast-cash
 * highlight and then the inherited animation. Each Build…LineAnimation override filters the win
 * lines through IsFastCashLine and passes the matching ones to the shared
 * JekyllsJackpotFastCashLineAnimator. It then wraps that result and the base result in a
 * SequenceInterval, so the fast-cash step finishes before the base step starts. When no line
 * qualifies, a zero-length EmptyIntervalAction takes its place, so the sequence reduces to the
 * base animation alone.
 */
using Autofac;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Actions.Interval;
using ReelsEngine;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot77
{
	internal class JekyllsJackpotActionPlanBuilder : CustomBonusActionPlanBuilder
	{
		/// <summary>
		/// Built by the action plan builder component from the same engine, line model, renderer
		/// and animation name passed to the base class, so its highlight draws on the same reels
		/// and line layer.
		/// </summary>
		protected readonly JekyllsJackpotFastCashLineAnimator _fastCashLineAnimator;

		public JekyllsJackpotActionPlanBuilder( ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, string animationName,
												IList<IReelAnimationActivator> anticipatorActivator, IReelAnimationActivator wildActivator,
												IReelAnimationActivator featureActivator, List<IconDescr> wildIcons,
												IWildEnumerator wildEnumerator,	ICustomBonusGraphicsSlotParams bonusParams,
												JekyllsJackpotFastCashLineAnimator fastCashLineAnimator )
			: base( engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, wildEnumerator, bonusParams )
		{
			_fastCashLineAnimator = fastCashLineAnimator;
		}

		/// <summary>
		/// The fast-cash helper takes sounds before config, while the base method takes config
		/// before sounds; keep each argument order when editing these overrides.
		/// </summary>
		public override AbstractIntervalAction BuildRegularLineAnimation( List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds )
		{
			return new SequenceInterval( new AbstractIntervalAction[]
			{
				BuildFastCashLineAnimation( winLines, viewReels, sounds, config ),
				base.BuildRegularLineAnimation(winLines, viewReels, config, sounds )
			} );
		}

		/// <summary>
		/// Free spins go through BuildFreeSpinsFastCashLineAnimation instead of the shared helper,
		/// so a subclass can change only the free-spin highlight.
		/// </summary>
		public override AbstractIntervalAction BuildFreeSpinsLineAnimation( List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds )
		{
			return new SequenceInterval( new AbstractIntervalAction[]
			{
				BuildFreeSpinsFastCashLineAnimation( winLines, viewReels, sounds, config ),
				base.BuildFreeSpinsLineAnimation( winLines, viewReels, config, sounds )
			} );
		}

		public override AbstractIntervalAction BuildScatterLineAnimation( List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds )
		{
			return new SequenceInterval( new AbstractIntervalAction[]
			{
				BuildFastCashLineAnimation( winLines, viewReels, sounds, config ),
				base.BuildScatterLineAnimation( winLines, viewReels, config, anticipatorConfig, sounds )
			} );
		}

		public override AbstractIntervalAction BuildBonusLineAnimation( List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds )
		{
			return new SequenceInterval( new AbstractIntervalAction[]
			{
				BuildFastCashLineAnimation( winLines, viewReels, sounds, config ),
				base.BuildBonusLineAnimation( winLines, viewReels, config, anticipatorConfig, sounds )
			} );
		}

		public override AbstractIntervalAction BuildAutoSpinsLineAnimation( List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds )
		{
			return new SequenceInterval( new AbstractIntervalAction[]
			{
				BuildFastCashLineAnimation( winLines, viewReels, sounds, config ),
				base.BuildAutoSpinsLineAnimation( winLines, viewReels, config, sounds )
			} );
		}

		/// <summary>
		/// Hands only the lines that pass IsFastCashLine to the animator. The animator reads the
		/// first entry of its icon batch, so it must not get an empty list, and the Count check
		/// prevents that. The zero-duration action keeps each caller's two-step sequence valid.
		/// </summary>
		protected virtual AbstractIntervalAction BuildFastCashLineAnimation( IEnumerable< Line > winLines, List<List<int>> viewReels, IReelSoundModel soundModel, ISpinConfig config )
		{
			List< Line > fastCashLines = winLines.Where(IsFastCashLine).ToList();

			return fastCashLines.Count > 0
				 ? _fastCashLineAnimator.BuildFastCashLineAnimation( fastCashLines, viewReels, soundModel, config )
				 : new EmptyIntervalAction( 0f );
		}

		protected virtual AbstractIntervalAction BuildFreeSpinsFastCashLineAnimation( IEnumerable< Line > winLines, List<List<int>> viewReels, IReelSoundModel soundModel, ISpinConfig config )
		{
			return BuildFastCashLineAnimation( winLines, viewReels, soundModel, config );
		}

		/// <summary>
		/// A fast-cash win is a line with LineIndex 0 that names exactly one icon position.
		/// JekyllsJackpotFastCashComponent repeats this test inline, so both must change together.
		/// </summary>
		protected static bool IsFastCashLine( Line line )
		{
			return line.LineIndex == 0 && line.IconsIndexes.Count == 1;
		}
	}
}
