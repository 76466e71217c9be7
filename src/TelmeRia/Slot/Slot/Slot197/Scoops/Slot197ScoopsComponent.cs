/*
 * Drives ice-cream scoop animations on the respin reels and ties them to the wheel prizes. Fallen
 * icons arrive through the IconsReplaced message and are stored until Run or UpdateAsync animates
 * them. Run rebuilds the visible ice creams from the response, then does one of three things: it
 * plays scoop and prize animations for reels whose wheel prize was won, pins sticky ice creams, or
 * clears pinned ones. The awaiter reference keeps the runner waiting until those animations end. A
 * reel-stop handler plays a hit sound when a reel gains ice creams.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.Slot.Slot197.WheelFeature;
using Monosyne.Ext;
using Slots.Common.API.Model.Machine;
using Slots.Common;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot197.Scoops
{
	internal class Slot197ScoopsComponent : ListenerSlotComponent, IRunnerComponent, IListener<Slot197Events.IconsReplaced>, IUpdatableComponent
	{
		private readonly Slot197Config _config;
		private readonly Slot197PrizeStateHelper _helper;
		private readonly IActivityReSpinDetector _detector;
		private Slot197ScoopsController _scoopsController;
		private Slot197PrizeAnimationController _prizeController;

		private int ReelCount => MachineEnvironment.ReelConfig.ReelCount;
		/// <summary>
		/// Only the first respin engine is watched for reel stops, and Subscribe and Unsubscribe
		/// both use this same instance.
		/// </summary>
		private ReelEngine RespinEngine => ((MultiEngineMachineEnvironment)MachineEnvironment).MultiReelEngines.ReelEngines[Slot197Constants.ReSpinEngineIndexes[0]];

		/// <summary>
		/// True while the response keeps sticky cells and respins remain; it decides whether Run
		/// pins ice creams and whether scoops survive HideScoops.
		/// </summary>
		private bool IsStickyActive
		{
			get { return CurrentResponse.StickyIndexes.Count > 0 && CurrentResponse.ReSpinCount > 0; }
		}

		/// <summary>
		/// Replaced wholesale by each IconsReplaced message and emptied after Run or UpdateAsync
		/// has animated it.
		/// </summary>
		private readonly List<Slot197FallenIcon> _fallenIcons = new List<Slot197FallenIcon>();
		private readonly List<ReplaceableIcon> _iceCreamList = new List<ReplaceableIcon>();
		/// <summary>
		/// Ice creams already drawn as sticky, kept across spins so each sticky cell is drawn once;
		/// emptied when a win is shown or stickiness ends.
		/// </summary>
		private readonly List<ReplaceableIcon> _fixedIceCreams = new List<ReplaceableIcon>();
		private readonly ReplaceableIconFactory _iconFactory = new ReplaceableIconFactory(5);

		public Slot197ScoopsComponent(Slot197PrizeStateHelper helper, Slot197Config config, IActivityReSpinDetector detector)
		{
			_helper = helper;
			_config = config;
			_detector = detector;
		}

		public override void Subscribe()
		{
			base.Subscribe();
			RespinEngine.ReelStoped += OnReelStopped;
		}

		public override void Unsubscribe()
		{
			RespinEngine.ReelStoped -= OnReelStopped;
			base.Unsubscribe();
		}

		public override void Initialize()
		{
			base.Initialize();
			
			_scoopsController = new Slot197ScoopsController(MachineEnvironment.SlotScene, MachineEnvironment.CancellationTokenSource, _config);
			_scoopsController.Initialize();
			_prizeController = new Slot197PrizeAnimationController(MachineEnvironment.SlotScene, MachineEnvironment.CancellationTokenSource);
			_prizeController.Initialize();
		}

		public async void Run(Awaiter<bool> awaiter)
		{
			// Rebuilt on every run, including the first respin, so UpdateAsync and FixIcecreams
			// see the current board.
			_iceCreamList.Clear();
			_iceCreamList.AddRange(GetIceCreams(CurrentResponse.ViewReels).ToList());
			// Returns before AddRef, so the runner is not held and the stored fallen icons are
			// kept for a later call.
			if (_detector.IsFirstReSpin(CurrentResponse, PreviousResponse)) return;

			awaiter.AddRef();

			await ShowFallenIceCreamsAsync(_fallenIcons);
			
			var winReels = GetWinReelIndexes().ToList();
			if (winReels.Any())
			{
				var animations = new List<Task>();
				foreach (var reel in winReels)
				{
					animations.Add(_scoopsController.ShowScoopAsync(_iceCreamList, reel));
				}

				// Waits for all scoop animations to finish before the prize animations
				// start.
				await Task.WhenAll(animations);

				animations.Clear();
				foreach (var reel in winReels)
				{
					// Each won reel gets its prize text shortened with ToShortenedString(4), and
					// the helper maps that prize to a visual state.
					var prize = GetWheelPrize(reel);
					var state = _helper.GetStateFromPrize(prize);
					animations.Add(_prizeController.ShowAnimationAsync(reel, state, prize.Value.ToShortenedString(4)));
				}

				await Task.WhenAll(animations);

				// Pinned ice creams are dropped after a win, so the next sticky spin pins them
				// afresh.
				HideScoops(winReels, _iceCreamList);
				_fixedIceCreams.Clear();
			}
			else if (IsStickyActive)
			{
				FixIcecreams(_iceCreamList);
			}
			else
			{
				ClearFixedIceCreams();
			}

			awaiter.Release();

			// Skipped on cancellation, which leaves the fallen icons for UpdateAsync to replay.
			if (!_fallenIcons.IsNullOrEmpty() && !MachineEnvironment.CancellationTokenSource.IsCancellationRequested)
			{
				_fallenIcons.Clear();
				_scoopsController.ClearFallenIcons();
			}
		}

		private void HideScoops(IList<int> winReels, IList<ReplaceableIcon> iceCreamList)
		{
			// On cancellation nothing is hidden and ScoopsAnimationFinished is not sent.
			if (MachineEnvironment.CancellationTokenSource.IsCancellationRequested) return;
			
			foreach (var reel in winReels)
			{
				_scoopsController.HideScoop(iceCreamList, reel);
			}

			// Scoops stay on screen while sticky respins continue.
			if (!IsStickyActive) 
				_scoopsController.ClearScoops();
			
			MachineEnvironment.EventAggregator.SendMessage<Slot197Events.ScoopsAnimationFinished>();
		}

		private async Task ShowFallenIceCreamsAsync(IList<Slot197FallenIcon> fallenList)
		{
			if (!fallenList.IsNullOrEmpty())
			{
				foreach (var fallenIcon in fallenList)
				{
					// Each fallen icon's source cell is first overwritten on the reels with icon
					// id 14; then the fall animation plays, and then the substitutes are removed.
					var icon = _iconFactory.Create(fallenIcon.PositionFrom, 14);
					SubstituteIcon(icon);
				}
				
				await _scoopsController.FallAsync(fallenList);
				RemoveSubstitutedIcons();
			}
		}

		private IEnumerable<int> GetWinReelIndexes()
		{
			var prizes = CurrentResponse.GetWheelFeature();
			for (var reel = 0; reel < ReelCount; reel++)
			{
				// Wheel prizes are offset by one: reel 0 checks prize 1 and reel 4 checks prize 5,
				// the same offset GetWheelPrize and the wheel detector use.
				if (prizes[reel + 1].Won)
					yield return reel;
			}
		}

		private WheelPrize GetWheelPrize(int reel)
		{
			return CurrentResponse.GetWheelFeature()[reel + 1];
		}

		private void FixIcecreams(IList<ReplaceableIcon> iconList)
		{
			foreach (var position in CurrentResponse.StickyIndexes)
			{
				// A fallen icon that landed on the sticky cell is preferred over the board's ice
				// cream, so the pinned icon shows what fell there; otherwise First throws if no
				// ice cream sits on that cell.
				var fallIcon = _fallenIcons.FirstOrDefault(x => x.PositionTo == position);
				var icon = fallIcon != null ? _iconFactory.Create(position, fallIcon.IconId) : iconList.First(x => x.Position == position);
				// Deduplicates by position, so a cell pinned on an earlier spin is not drawn
				// again.
				if (_fixedIceCreams.All(x => x.Position != icon.Position))
				{
					_fixedIceCreams.Add(icon);
					_scoopsController.ShowIceCreamOnReel(icon);
				}
			}
		}

		private void SubstituteIcon(ReplaceableIcon icon)
		{
			// The engine is picked by LineId + 1, and only row 0 of the icon's reel is replaced;
			// the drawable component is also set so the entity renders the new icon.
			var responseIndex = icon.LineId + 1;
			var engine = ((MultiEngineMachineEnvironment)MachineEnvironment).MultiReelEngines.ReelEngines[responseIndex];
			var entity = engine.GetStopedEntity(icon.ReelId, 0);
			var iconIndex = engine.GetStopedIconIndex(icon.ReelId, 0);
			engine.SubstituteEntity(icon.ReelId, 0, iconIndex, icon.IconId);
			var drawableIndex = engine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.DrawableIndex);
			entity.Set(drawableIndex, icon.IconId);
		}

		private void RemoveSubstitutedIcons()
		{
			// Substitutes are cleared on every active engine, not just the one written to, after
			// their animations stop.
			var engines = ((MultiEngineMachineEnvironment)MachineEnvironment).MultiReelEngines.ReelEngines.Where(engine => engine.Active);
			foreach (var engine in engines)
			{
				engine.StopAllAnimations();
				engine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
			}
		}

		private void ClearFixedIceCreams()
		{
			if (!_fixedIceCreams.IsNullOrEmpty())
			{
				_fixedIceCreams.Clear();
				_scoopsController.ClearScoops();
			}
		}

		private IEnumerable<ReplaceableIcon> GetIceCreams(List<List<int>> viewReels)
		{
			// Cells are scanned row by row with reel = cell % ReelCount and row = cell /
			// ReelCount; with 5 reels, cell 7 is reel 2, row 1.
			for (var cell = 0; cell < 20; cell++)
			{
				var reel = cell % ReelCount;
				var row = cell / ReelCount;
				var iconId = viewReels[reel][row];
				if (Slot197Constants.IceCreamIconIds.Contains(iconId))
				{
					yield return _iconFactory.Create(reel, row, iconId);
				}
			}
		}

		public void Handle(Slot197Events.IconsReplaced message)
		{
			// Replaces rather than appends, so only the latest batch of fallen icons is animated.
			_fallenIcons.Clear();
			_fallenIcons.AddRange(message.Icons);
		}

		/// <summary>
		/// Redraws the board's ice creams, replays fallen icons and then pins sticky ones; unlike
		/// Run, it always clears fallen icons, even when cancelled.
		/// </summary>
		public async Task UpdateAsync()
		{
			foreach (var icon in _iceCreamList)
			{
				_scoopsController.ShowIceCreamOnReel(icon);
			}

			await ShowFallenIceCreamsAsync(_fallenIcons);

			FixIcecreams(_iceCreamList);
			_fallenIcons.Clear();
			_scoopsController.ClearFallenIcons();
		}

		private void OnReelStopped(int reelIndex)
		{
			// Example: the previous stop had 1 ice cream on this reel and the current one has 2,
			// so the hit sound plays; an equal or smaller count stays silent.
			var count = CurrentResponse.ViewReels[reelIndex].Count(x => Slot197Constants.IceCreamIconIds.Contains(x));
			var prevCount = PreviousResponse.ViewReels[reelIndex].Count(x => Slot197Constants.IceCreamIconIds.Contains(x));
			if (count > prevCount)
			{
				_scoopsController.PlayHitSound();
			}
		}

		public override void Dispose()
		{
			// The null check covers disposal before Initialize has created the controller.
			_scoopsController?.Dispose();
			base.Dispose();
		}
	}
}
