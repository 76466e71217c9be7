/*
 * Keeps overlay objects on the positions the spin response marks as sticky, and during free spins
 * hides the ones lying under substitute icons as each reel stops. StickIconsAsync loads overlays
 * only for positions not yet held, keyed by a flat position index. Reel-stop handling collects the
 * substitute icons when reel 0 stops and hides matches reel by reel; ShowHiddenStickyIcons
 * restores them. The reel-stop handler is attached once game init is entered, and Dispose detaches
 * both handlers and disposes the overlays.
 */
namespace TelmeRia.Slot.Slot.Slot292.Modules
{
	using Slots.Common.Helpers;
	using Core.BaseGame;
	using Core.BaseGame.GenericStateMachine;
	using Core.Conditions;
	using Core.ReelNetAPI;
	using TelmeRia.Shared.Slot.MultiEngine;
	using TelmeRia.Slot.Slot.Slot292.StickyIcons;
	using Slots.Common.Utils;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading;
	using System.Threading.Tasks;
	using Monosyne.Ext;
	using ReelsEngine.V2ToV3Migration;
	using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;

	public class Slot292StickyIconsController : IDisposable
	{
		/// <summary>
		/// Holding a key means that position already has an overlay and is not loaded again.
		/// </summary>
		private readonly Dictionary<int, Slot292StickyIconUiControl> _stickyIconsByPosition = new Dictionary<int, Slot292StickyIconUiControl>();
		private readonly IGameStateMachine<SpinResponse> _stateMachine;
		private readonly IResponseProvider<SpinResponse> _responseProvider;
		private readonly IMultiReelEngine _multiReelEngine;
		private readonly ISlot292StickyIconsLoader _stickyIconLoader;
		/// <summary>
		/// The reel count is read from the first reel engine on first use, not at construction.
		/// </summary>
		private readonly Lazy<int> _reelsCount;
		private readonly List<int> _substituteIcons;
		/// <summary>
		/// A position hidden twice appears twice; restoring it only sets Hidden to false again.
		/// </summary>
		private readonly List<int> _hidedStickyIconPositions = new List<int>();
		private readonly ICondition _freeSpinsCondition;
		/// <summary>
		/// Substitute icons of the current spin, rebuilt when reel 0 stops and reused for later
		/// reels and by HideAllStickyIcons.
		/// </summary>
		private readonly List<IconIndex> _wildIcons = new List<IconIndex>();

		public Slot292StickyIconsController(
			IGameStateMachine<SpinResponse> stateMachine,
			IResponseProvider<SpinResponse> responseProvider,
			IMultiReelEngine multiReelEngine,
			ISlot292StickyIconsLoader stickyIconLoader,
			IConditionProvider conditionProvider,
			Slot292LandingConfig landingIconsConfig)
		{
			_stateMachine = stateMachine;
			_responseProvider = responseProvider;
			_multiReelEngine = multiReelEngine;
			_stickyIconLoader = stickyIconLoader;
			_reelsCount = new Lazy<int>(() => _multiReelEngine.ReelEngines.First().ReelConfig.ReelCount);
			_substituteIcons = landingIconsConfig.SubstituteIcons.ToList();
			_freeSpinsCondition = conditionProvider.GetCondition<ICondition>("IsFreeSpins");

			// The reel-stop handler is attached when the init state is entered rather than here.
			_stateMachine.GetInitGame().Entered += OnGameInitEntered;
		}

		private void OnGameInitEntered()
		{
			// Only the first reel engine's stops are watched.
			_multiReelEngine.ReelEngines.First().ReelStoped += OnReelStopped;
		}

		private void OnReelStopped(int reelIndex)
		{
			if(!_freeSpinsCondition.IsSatisfied())
				return;

			// Reel 0 is treated as the start of a spin's stops, so the list is rebuilt only there
			// from the current response.
			if(reelIndex == 0)
			{
				_wildIcons.Clear();
				_wildIcons.AddRange(_responseProvider.Current.FindIcons(_substituteIcons));
			}

			if(_wildIcons.Count > 0)
			{
				// With no overlays held there is nothing to hide, but the list is still kept for
				// HideAllStickyIcons.
				if(_stickyIconsByPosition.Count == 0)
					return;

				var currentWildIcons = _wildIcons
					.Where(i => i.Reel == reelIndex)
					.ToList();

				HideStickyIcons(currentWildIcons);
			}
		}

		/// <summary>
		/// Only new positions are loaded, but the state is then applied to every held overlay, old
		/// and new. When nothing new is found, it returns without setting any state.
		/// </summary>
		public async Task StickIconsAsync(CancellationToken token, string state = "transition")
		{
			var indexesToStick = GetIndexesToStick();
			if(indexesToStick.IsNullOrEmpty())
				return;

			await LoadAndSaveStickyObjectsAsync(indexesToStick).WithCancellation(token);
			SetStickyObjectsState(state);
		}

		private List<int> GetAllStickyIndexes()
		{
			return _responseProvider.Current.FromStickyIndexes().Select(i => GetIconPosition(i.Reel, i.Line)).ToList();
		}

		private IList<int> GetIndexesToStick()
		{
			var iconsToStick = GetAllStickyIndexes();
			var distinctIndexes = new List<int>();

			foreach(var icon in iconsToStick)
			{
				if(_stickyIconsByPosition.ContainsKey(icon))
					continue;

				distinctIndexes.Add(icon);
			}

			return distinctIndexes;
		}

		private async Task LoadAndSaveStickyObjectsAsync(IList<int> positionIndex)
		{
			var stickyIconObjects = await _stickyIconLoader.LoadStickyIconsAsync<Slot292StickyIconUiControl>(positionIndex);
			SaveStickyIcons(positionIndex, stickyIconObjects);
		}

		private void SetStickyObjectsState(string state)
		{
			_stickyIconsByPosition.Values.ForEach(i => i.SetState(state));
		}

		private void SaveStickyIcons(IList<int> positionIndexList, List<Slot292StickyIconUiControl> stickyIconObjects)
		{
			// Overlays are paired with positions by index, so this relies on the loader returning
			// them in request order. Dictionary.Add throws if a position is already a key.
			for(int i = 0; i < stickyIconObjects.Count; i++)
				_stickyIconsByPosition.Add(positionIndexList[i], stickyIconObjects[i]);
		}

		public void HideAllStickyIcons()
		{
			HideStickyIcons(_wildIcons);
		}

		/// <summary>
		/// A wild that lands on a position with no overlay is skipped.
		/// </summary>
		private void HideStickyIcons(List<IconIndex> iconsToHide)
		{
			foreach(var icon in iconsToHide)
			{
				var iconPosition = GetIconPosition(icon.Reel, icon.Line);
				if(!_stickyIconsByPosition.TryGetValue(iconPosition, out var stickyIcon))
					continue;

				// Recording the position lets ShowHiddenStickyIcons restore exactly these
				// overlays.
				stickyIcon.Hidden = true;
				_hidedStickyIconPositions.Add(iconPosition);
			}
		}

		public void ShowHiddenStickyIcons()
		{
			if(_hidedStickyIconPositions.Count == 0)
				return;

			foreach(var iconPosition in _hidedStickyIconPositions)
			{
				// Positions whose overlays were disposed after hiding are no longer keys and are
				// skipped.
				if(_stickyIconsByPosition.ContainsKey(iconPosition))
					_stickyIconsByPosition.First(i => i.Key == iconPosition).Value.Hidden = false;
			}

			_hidedStickyIconPositions.Clear();
		}

		private int GetIconPosition(int reel, int line)
		{
			return line * _reelsCount.Value + reel;
		}

		public void Dispose()
		{
			DisposeStickyObjects();
			if(_multiReelEngine != null)
				_multiReelEngine.ReelEngines.First().ReelStoped -= OnReelStopped;
			if(_stateMachine != null)
				_stateMachine.GetInitGame().Entered -= OnGameInitEntered;
		}

		public void DisposeStickyObjects()
		{
			if(!_stickyIconsByPosition.IsNullOrEmpty())
			{
				// All children of the first overlay's parent are removed and disposed, not only
				// tracked overlays, so every overlay is expected to share that parent.
				_stickyIconsByPosition.First().Value.Parent.RemoveAllChildren(
					Monosyne.Components.ComponentRemoveMode.Dispose);
				_stickyIconsByPosition.Clear();
			}
		}
	}
}
