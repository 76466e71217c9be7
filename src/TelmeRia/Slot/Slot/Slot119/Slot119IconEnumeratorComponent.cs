/*
 * Feeds each Slot119 reel engine its spin and initial icons. The regular engine at index 0 shows
 * the real start response reels when it is active. The free spins engines get random fake icons,
 * with their rightmost reels replaced by the wild icon, using the count from
 * Slot119Helper.GetWildReelsCount on the regular start spin response. Initialize caches the multi
 * reel engines, which OnStopFreeSpins later uses to repaint the free engines with fresh fake
 * icons, and GetIconsRandomFunc picks the fake icon pool per engine.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Shared.Slot.MultiEngine;
using ReelsEngine.Components;

namespace TelmeRia.Slot.Slot.Slot119
{
	internal class Slot119IconEnumeratorComponent : MultiEngineIconEnumeratorComponent
	{
		private readonly int[] _regularSpinFakeIcons;
		private readonly int[] _freeSpinsFakeIcons;
		private readonly int _wildReelIconId;
    private MultiReelEngines _multiReelEngines;

		public Slot119IconEnumeratorComponent(int[] regularSpinFakeIcons, int[] freeSpinsFakeIcons, int wildReelIconId)
		{
			_regularSpinFakeIcons = regularSpinFakeIcons;
			_freeSpinsFakeIcons = freeSpinsFakeIcons;
			_wildReelIconId = wildReelIconId;
    }

    public override void Initialize()
    {
      base.Initialize();
      MultiEngineMachineEnvironment environment = (MultiEngineMachineEnvironment) MachineEnvironment;
      // Cached because OnStopFreeSpins reads the engines directly; it stays null until Initialize
      // runs.
      _multiReelEngines = environment.MultiReelEngines;
    }

		protected override void PrepareEnumerator()
		{
			MultiEngineMachineEnvironment environment = (MultiEngineMachineEnvironment) MachineEnvironment;
			List<List<int>> initialViewReels = ReelsProbe.ToLineReel(GetInitialReels);
			SpinResponse originalRegularSpinResponse = MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse;
      int wildReelsCount = Slot119Helper.GetWildReelsCount(originalRegularSpinResponse);
      for (int index = 0; index < environment.EnginesCount; index++)
			{
				MultiEngineReelMapping reelMapping = _reelMappings[index];
				ReelsEngine.IIconEnumerator iconEnumerator = _iconEnumerators[index];
				
				iconEnumerator.SetSpinedReels(_multiRegularSpinReels[index]);
				// Active state is decided from the initial view reels and the original regular
				// spin response, and it is stored for every engine.
				_responseHolder.IsActiveEngines[index] = reelMapping.IsActive(initialViewReels, originalRegularSpinResponse, null);
				// Only engine 0 can get the real initial reels; an inactive engine 0 and every
				// free engine get fake reels.
				if (_responseHolder.IsActiveEngines[index] && index == 0)
				{
					iconEnumerator.SetInitialReels(ReelsProbe.ToLineReel(reelMapping.ExtractSubViewReels(initialViewReels)));
				}
				else
				{
					List<List<int>> fakeViewReels = CreateFakeInitialReels(index,
						reelMapping.Bounds.Width,
						reelMapping.Bounds.Height);
					// Only free engines get wild reels, using the count taken from the start
					// response.
					if (index != 0)
					{
						SetWildReels(fakeViewReels, wildReelsCount);	
					}
					iconEnumerator.SetInitialReels(fakeViewReels);
				}
			}
		}

		/// <summary>
		/// viewReels is indexed [line][reel], as OnStopFreeSpins reads it, so every line gets its
		/// last wildReelsCount reels set to the wild icon; with 5 reels and a count of 2, reels 3
		/// and 4 of every line turn wild.
		/// </summary>
		private void SetWildReels(List<List<int>> viewReels, int wildReelsCount)
		{
			if (wildReelsCount < 1)
				return;
			for (int i = 0; i < viewReels.Count; i++)
			{
				for (int j = viewReels[i].Count - wildReelsCount; j < viewReels[i].Count; j++)
				{
					viewReels[i][j] = _wildReelIconId;
				}
			}
		}

		protected override void OnStopFreeSpins(SpinResponse spinResponse)
		{
			base.OnStopFreeSpins(spinResponse);
			// Starts at 1 so only free engines are repainted. Each stopped entity gets a new
			// random fake icon, and empty cells are skipped; no wild reels are applied here.
			for (int index = 1; index < _iconEnumerators.Count; index++)
			{
				int width = _reelMappings[index].Bounds.Width;
				int height = _reelMappings[index].Bounds.Height;
				ReelEngine reelEngine = _multiReelEngines.ReelEngines[index];
				List<List<int>> fakeViewReels = CreateFakeInitialReels(index, width, height);
				Monosyne.Entities.Index drawableIndex = reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
				for (int reelIndex = 0; reelIndex < width; reelIndex++)
				{
					for (int lineIndex = 0; lineIndex < height; lineIndex++)
					{
						Monosyne.Entities.Entity stopedEntity = reelEngine.GetStopedEntity(reelIndex, lineIndex);
						if (stopedEntity != null)
							stopedEntity.Set(drawableIndex, fakeViewReels[lineIndex][reelIndex]);
					}
				}
			}
		}

		protected override Func<int, int> GetIconsRandomFunc(int index)
		{
			// The argument i is ignored. Engine 0 draws uniformly from the regular pool and every
			// other engine from the free spins pool, with Random.Next excluding its upper bound.
			return (int i) =>
			{
				int[] array = index == 0 ? _regularSpinFakeIcons : _freeSpinsFakeIcons;
				return array[Random.Next(0, array.Length)];
			};
		}
	}
}
