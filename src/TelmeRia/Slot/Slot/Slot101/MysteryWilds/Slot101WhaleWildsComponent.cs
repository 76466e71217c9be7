/*
 * Whale variant for WildIndex 15. Each reel is visited once, in random order. For a reel with
 * wilds, the whale is reset and sent to that reel, and after 700 ms each wild is made sticky in
 * line order. The whale's move is then awaited before the next reel. At the end a finish sound
 * plays, the background sounds swap, and the base resets the wait action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;
using Slots.Common.Utils.Machines;

namespace TelmeRia.Slot.Slot.Slot101.MysteryWilds
{
	internal class Slot101WhaleWildsComponent : Slot101BaseMysteryWildsComponent
	{
		private const int WildsDelay = 100;
		private const int ShowWhaleDelay = 700;
		private const string WhalePattern = "whale";
		private readonly Random _random = new Random();
		private ControlNode _whale;

		private SoundPlayerNode _whaleFallSound;
		private SoundPlayerNode _wildShow;
		private SoundPlayerNode _finishSound;

		protected override int WildIndex => 15;

		public override void Initialize()
		{
			base.Initialize();
			_whale = SlotScene.FindById<ControlNode>(WhalePattern);

			_whaleFallSound = SoundsScene.FindById<ControlNode>("whale_foll").GetSound();
			_wildShow = SoundsScene.FindById<ControlNode>("whale_show_wild").GetSound();
			_finishSound = SoundsScene.FindById<ControlNode>("whale_finish").GetSound();
		}

		protected override async void OnWildsAnimationBeginning()
		{
			// Picking a random index and removing it from this shrinking list visits each reel
			// exactly once.
			var colomnsIndexes = Enumerable.Range(0, SlotParams.ReelCount).ToList();
			while (colomnsIndexes.Count > 0)
			{
				var indexInPossibleVariants = _random.Next(0, colomnsIndexes.Count);
				var reelIndex = colomnsIndexes[indexInPossibleVariants];
				colomnsIndexes.Remove(reelIndex);

				var linesPositions = GetWildsInReel(reelIndex);
				if (linesPositions.Count > 0)
				{
					_whaleFallSound.Stop();
					_whaleFallSound.Play();
					_whale.PostStateMachineEvent("default");
					// The move is started before the delay and awaited only after the reel's
					// wilds, so the whale moves while they appear.
					var moveWhaleTask = _whale.PostStateMachineEventAsync($"{WhalePattern}_{reelIndex}");

					await Monosyne.GameTimer.Wait(ShowWhaleDelay);

					var isAppliedDelayToShow = true;
					for (var index = 0; index < linesPositions.Count; index++)
					{
						if (isAppliedDelayToShow)
						{
							isAppliedDelayToShow = false;
							// The flag limits this wait to the first wild, where index is 0, so
							// the wait is 0 ms.
							await Monosyne.GameTimer.Wait(index * WildsDelay);
						}

						// Cancellation returns without the finish sound or the base call.
						if (CancellationTokenSource.IsCancellationRequested)
						{
							return;
						}

						// Stop before Play restarts the sound for each wild.
						_wildShow.Stop();
						_wildShow.Play();

						var lineIndex = linesPositions[index];
						if (await StickyAnimation(reelIndex, lineIndex))
						{
							return;
						}
					}

					await moveWhaleTask;
				}
			}

			_finishSound.Play();
			BgSound.Stop();
			NextBgSound.Play();

			base.OnWildsAnimationBeginning();
		}
	}
}
