/*
 * Keeps one overlay icon per root reel position and, after each state update, works out which
 * icons land, change, blow and are due for deletion. GetRocksOverlayAnimationModel runs
 * synchronously. It asks the landing provider for positions, creates icons for new ones, updates
 * the states of older icons, then collects icons in the configured delete state. Deletion happens
 * only when a caller passes positions to DeleteModelsByPositions or DeleteRemovedIcons. Each
 * removal detaches the component from the holder, disposes the model and drops the entry.
 */
using TelmeRia.Slot.Slot.Slot199.Controllers;
using TelmeRia.Slot.Slot.Slot199.Models;
using TelmeRia.Slot.Slot.Slot213.Models;
using Monosyne;
using Monosyne.Components;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.SlotCommon.Slot213;

namespace TelmeRia.Slot.Slot.Slot213.Controllers
{
	class Slot213OverlayIconsController : IOverlayIconsController 
	{
		private readonly IIconBuilder _iconsBuilder;
		private readonly ILandingPositionsProvider _positionsProvider;
		private readonly Slot213Config _slotConfig;

		public int PositionsCount => IconsPositions.Count;

		/// <summary>
		/// Keyed by the root position of each icon's position model, so a root position holds at
		/// most one icon.
		/// </summary>
		private Dictionary<int, OverlayIconModelWithState> IconsPositions { get; } = new Dictionary<int, OverlayIconModelWithState>();

		public Slot213OverlayIconsController(IIconBuilder overlayIconModelFactory, ILandingPositionsProvider positionsProvider, Slot213Config slotConfig)
		{
			_iconsBuilder = overlayIconModelFactory;
			_positionsProvider = positionsProvider;
			_slotConfig = slotConfig;
		}

		/// <summary>
		/// The returned task is already completed, because all the work is done before it is
		/// returned.
		/// </summary>
		public Task<RocksOverlayAnimationIcons> GetRocksOverlayAnimationModel(IDictionary<int, PositionState> positionsStates, IReelsConfig reelsConfig, GameComponent holder, CancellationToken token)
		{
			var taskCompletionSource = new TaskCompletionSource<RocksOverlayAnimationIcons>();

			var existPositionModels = IconsPositions.Values.Select(m => m.PositionModel).ToList();
			// Passing the existing position models lets the provider take the rocks already on
			// screen into account.
			var landingPositionModels = _positionsProvider.GetLandingPositions(positionsStates, existPositionModels);

			var landingModelIcons = new List<OverlayIconModelWithState>();
			var landingPositions = new List<int>();
			
			foreach (var positionModel in landingPositionModels)
			{
				if (token.IsCancellationRequested)
				{
					break;
				}

				if (IconsPositions.ContainsKey(positionModel.RootPosition))
					continue;

				// positionsStates must contain every landing root position, or this indexer
				// throws.
				var state = positionsStates[positionModel.RootPosition];
				landingPositions.Add(positionModel.RootPosition);
				var model = CreateIconModel(positionModel, reelsConfig.SymbolSize, state.State);
				IconsPositions.Add(positionModel.RootPosition, model);
				landingModelIcons.Add(model);
			}

			AddItemsInHolder(holder, landingModelIcons);

			// On cancellation the cleanup removes every icon, older ones too, so the controller is
			// left empty.
			if (token.IsCancellationRequested)
			{
				DeleteAllItems(holder);
				landingModelIcons.Clear();
			}

			// Newly landed positions are excluded so that a fresh icon is not also reported as
			// updated. This call also changes states, so it must run before the two delete-state
			// queries below.
			var updatedRockModels = GetChangedIcons(positionsStates, landingPositions);
			var positionsToDelete = GetPositionsToDelete();
			var iconsToBlow = GetBlowIcons();

			var rocksOverlayAnimationIcons = new RocksOverlayAnimationIcons(landingModelIcons, updatedRockModels, iconsToBlow, positionsToDelete);
			
			taskCompletionSource.SetResult(rocksOverlayAnimationIcons);
			return taskCompletionSource.Task;
		}

		public IList<Vector2D> GetIconsVectorByPositions(IList<int> positions)
		{
			var iconsPositions = new List<Vector2D>();

			foreach (var position in positions)
			{
				if (!IconsPositions.ContainsKey(position))
					continue;

				var model = IconsPositions[position];
				iconsPositions.Add(model.Position);
			}

			return iconsPositions;
		}

		public void AddItemsInHolder(GameComponent holder, IList<OverlayIconModelWithState> models)
		{
			if (holder == null)
				return;

			foreach (var model in models)
			{
				// IsActive stops a component from being added to the holder twice. A null holder
				// leaves all models inactive.
				if (model.IsActive)
					continue;

				model.IsActive = true;
				holder.AddChild(model.IconGameComponent);	
			}
		}

		public void DeleteModelsByPositions(GameComponent holder, IList<int> positions)
		{
			if (holder == null)
				return;

			// Positions without an icon are skipped. A null holder returns before any entry is
			// removed from the dictionary.
			foreach (var position in positions)
			{
				if (!IconsPositions.ContainsKey(position))
					continue;

				var model = IconsPositions[position];
				holder.RemoveChild(model.IconGameComponent, ComponentRemoveMode.Dispose);
				IconsPositions.Remove(position);
				model.Dispose();
			}
		}

		public void DeleteRemovedIcons(GameComponent holder, IDictionary<int, PositionState> states)
		{
			var positionsToDelete = new List<int>();

			// Positions are gathered first because the dictionary cannot be modified while its
			// keys are being enumerated.
			foreach (var position in IconsPositions.Keys)
			{
				if(!states.Keys.Contains(position))
					positionsToDelete.Add(position);
			}

			DeleteModelsByPositions(holder, positionsToDelete);
		}

		public void DeleteAllItems(GameComponent iconsHolder)
		{
			foreach (var model in IconsPositions.Values)
			{
				// With a null holder the models are still disposed and the dictionary is still
				// cleared.
				if (iconsHolder != null)
				{
					iconsHolder.RemoveChild(model.IconGameComponent, ComponentRemoveMode.Dispose);
				}

				model.Dispose();
			}
			IconsPositions.Clear();
		}

		#region Private methods

		private OverlayIconModelWithState CreateIconModel(IconPositionsModel model, Vector2D symbolSize, int iconState)
		{
			var bounds = new Rectangle(model.Reel, model.Line, 1, model.PositionsCount);
			return new OverlayIconModelWithState(_iconsBuilder.BuildIconGameComponent(bounds.Size()), bounds, symbolSize, model, iconState);
		}

		/// <summary>
		/// Only lists the positions; the icons stay in the dictionary until a delete method removes
		/// them.
		/// </summary>
		private IList<int> GetPositionsToDelete()
		{
			IList<int> deleteIconsIndexes = new List<int>();

			foreach (var icon in IconsPositions)
			{
				var iconModel = icon.Value;
				var position = icon.Key;
				if (iconModel.State == _slotConfig.Regular.RockDeleteState)
				{
					deleteIconsIndexes.Add(position);
				}
			}

			return deleteIconsIndexes;
		}

		private IList<OverlayIconModelWithState> GetChangedIcons(IDictionary<int, PositionState> positionStates, IList<int> landingIndexes)
		{
			var modelsToUpdate = new List<OverlayIconModelWithState>();
			foreach (var icon in IconsPositions)
			{
				var position = icon.Key;
				var iconModel = icon.Value;
				if(!landingIndexes.Contains(position) && positionStates.ContainsKey(position))
				{
					var positionState = positionStates[position];
					// The result is true only for a real state change, so icons whose state is
					// unchanged are not animated.
					if (iconModel.TryChangeState(positionState.State))
					{
						modelsToUpdate.Add(iconModel);
					}
				}
			}

			return modelsToUpdate;
		}

		#endregion

		/// <summary>
		/// Changes the stored states only; no actions or animation lists are produced.
		/// </summary>
		public void SetOverlayIconsModelState(int rockState)
		{
			foreach (var iconModel in IconsPositions)
			{
				iconModel.Value.TryChangeState(rockState);
			}
		}

		public IList<OverlayIconModelWithState> GetOverlayIconsModels()
		{
			// Returns a new list, so callers can change it without affecting the dictionary.
			return IconsPositions.Values.ToList();
		}

		private IList<OverlayIconModel> GetBlowIcons()
		{
			var result = new List<OverlayIconModel>();
			foreach (var kv in IconsPositions)
			{
				var iconModel = kv.Value;
				if (iconModel.State == _slotConfig.Regular.RockDeleteState)
					result.Add(iconModel);
			}

			return result;
		}

		public void HideIcons(IList<int> icons, bool hidden)
		{
			if (icons == null || icons.Count == 0)
				return;

			foreach (var kp in IconsPositions)
			{
				// Icons whose position is not in the list keep their current visibility.
				if (icons.Contains(kp.Key))
					kp.Value.Icon.Hidden = hidden;
			}
		}
	}
}
