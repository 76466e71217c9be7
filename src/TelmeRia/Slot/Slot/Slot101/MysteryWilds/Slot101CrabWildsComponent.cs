/*
 * Crab variant for WildIndex 14. The crab appears at the top of the last reel and walks reel by
 * reel from right to left, visiting each wild cell top to bottom and making it sticky there. If
 * the first reel has no wild, it ends at cell (0,0). It then hides and swaps the background sounds
 * before calling the base to reset the wait action. Each move lasts in proportion to the grid
 * distance from the crab's last cell.
 */
using System;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;
using Slots.Common.Utils.Machines;

namespace TelmeRia.Slot.Slot.Slot101.MysteryWilds
{
	internal class Slot101CrabWildsComponent : Slot101BaseMysteryWildsComponent
	{
		private const int OffsetDuration = 500;
		private ControlNode _crab;
		/// <summary>
		/// GetNextMoveInformation updates this, so each move is measured from the previous target.
		/// </summary>
		private Position _currentPosition;
		private Position _startPosition;

		private SoundPlayerNode _crabRunSound;
		private SoundPlayerNode _crabHideSound;
		private SoundPlayerNode _wildShow;

		private struct Position
		{
			public readonly int ReelIndex;
			public readonly int RowIndex;

			public Position(int reelIndex, int rowIndex)
			{
				ReelIndex = reelIndex;
				RowIndex = rowIndex;
			}
		}

		protected override int WildIndex => 14;

		public override void ProcessEnvironment()
		{
			base.ProcessEnvironment();

			// Start cell is the last reel, row 0.
			_startPosition = new Position(SlotParams.ReelCount - 1, 0);
			_currentPosition = _startPosition;
			_crabRunSound = SoundsScene.FindById<ControlNode>("crub_reel_run").GetSound();
			_crabHideSound = SoundsScene.FindById<ControlNode>("crub_finish").GetSound();
			_wildShow = SoundsScene.FindById<ControlNode>("crab_show_wild").GetSound();
			_crabRunSound.Player.Looping = true;
		}

		public override void Initialize()
		{
			base.Initialize();
			_crab = SlotScene.FindById<ControlNode>("crab");
		}

		protected override async void OnWildsAnimationBeginning()
		{
			_currentPosition = _startPosition;
			// Called with the start cell while the current cell is the start, so the distance is
			// 0: the crab is placed there and the duration is unused.
			_crab.TransformModel.Position = GetNextMoveInformation(_startPosition).Item1;
			_crab.PostStateMachineEvent("appear");

			await Monosyne.GameTimer.Wait(OffsetDuration);
			if (CancellationTokenSource.IsCancellationRequested)
			{
				return;
			}

			// Reels run right to left, and within each reel the lines run in ascending order.
			for (var reelIndex = SlotParams.ReelCount - 1; reelIndex >= 0; reelIndex--)
			{
				var linesPositions = GetWildsInReel(reelIndex);
				if (linesPositions.Count > 0)
				{
					foreach (var lineIndex in linesPositions)
					{
						await MoveCrabAsync(reelIndex, lineIndex);
						_wildShow.Play();
						if (await StickyAnimation(reelIndex, lineIndex))
						{
							return;
						}
					}
				}
				else if (reelIndex == 0)
				{
					// Brings the crab to the left edge when the first reel has no wild.
					await MoveCrabAsync(0, 0);
				}

				// Cancellation ends the walk, and the base method is not reached.
				if (CancellationTokenSource.IsCancellationRequested)
				{
					return;
				}
			}

			BgSound.Stop();
			_crabHideSound.Play();
			NextBgSound.Play();
			_crab.PostStateMachineEvent("hide");

			base.OnWildsAnimationBeginning();
		}

		private async Task MoveCrabAsync(int reelIndex, int lineIndex)
		{
			_crabRunSound.Play();
			var moveInformation = GetNextMoveInformation(new Position(reelIndex, lineIndex));
			await _crab.MoveAsync(moveInformation.Item1, moveInformation.Item2);
			_crabRunSound.Stop();
		}

		private Tuple<Vector2D, int> GetNextMoveInformation(Position nextPosition)
		{
			// The Euclidean cell distance is truncated to an int before it is multiplied. For
			// example, moving from (4,0) to (2,1) gives sqrt(5)=2.23, truncated to 2, then 2×500 =
			// 1000 ms.
			var durationOfSegment1 = (int)Math.Sqrt(Math.Pow(_currentPosition.ReelIndex - nextPosition.ReelIndex, 2) + Math.Pow(_currentPosition.RowIndex - nextPosition.RowIndex, 2)) * OffsetDuration;
			var toGo = IconsHolderPosition + PositionInReels(nextPosition.ReelIndex, nextPosition.RowIndex);
			_currentPosition = nextPosition;
			return new Tuple<Vector2D, int>(toGo, durationOfSegment1);
		}
	}
}
