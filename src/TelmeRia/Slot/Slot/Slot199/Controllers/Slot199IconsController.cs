/*
 * Builds overlay icon models for slot positions, attaches their game components to one holder node
 * and tracks every created model in IconsModels so that later calls can find overlaps and delete
 * them. The positions provider chooses the landing and merged positions, and this class turns them
 * into models. Initialize must run first, because creating and deleting icons use the holder
 * without a null check.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Slot.Slot199.Models;
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot199.Controllers
{
	internal class Slot199IconsController : IIconsController
	{
		private readonly ITransformablePositionsProvider _positionsProvider;
		private readonly IIconBuilder _iconsBuilder;

		private ContainerNode _slotIconsHolder;
		private Vector2D _iconSize;
		
		/// <summary>
		/// Holds every model created by CreateModels; deletion and reset keep this list in step
		/// with the holder.
		/// </summary>
		private List<OverlayIconModel> IconsModels { get; } = new List<OverlayIconModel>();

		public Slot199IconsController(ITransformablePositionsProvider positionsProvider, IIconBuilder iconsBuilder)
		{
			_positionsProvider = positionsProvider;
			_iconsBuilder = iconsBuilder;
		}

		public void Initialize(ContainerNode holder, Vector2D iconSize)
		{
			_slotIconsHolder = holder;
			_iconSize = iconSize;
		}

		/// <summary>
		/// Runs synchronously and returns an already completed task. Existing positions are read
		/// before any model is created, so they cover earlier calls only. Merge models are created
		/// before landing models, and both join IconsModels and the holder. Null or empty input
		/// returns an empty model.
		/// </summary>
		public Task<OverlayIconsAnimationModel> GetIconsAnimationModelAsync(IDictionary<int ,PositionState> positionsStates,
			CancellationToken token, bool isNeedAddIconWithoutMerge = false, bool isNeedLanding = true)
		{
			var tcs = new TaskCompletionSource<OverlayIconsAnimationModel>();
			var model = new OverlayIconsAnimationModel();
			
			if (positionsStates == null || positionsStates.Count == 0)
			{
				tcs.SetResult(model);
				return tcs.Task;
			}

			var overlayPositions = IconsModels.Select(m => m.PositionModel).ToList();
			var statesPositions = _positionsProvider.GetLandingPositions(positionsStates, overlayPositions);
			var mergedPositions = _positionsProvider.GetMergeIconsPositions(statesPositions, positionsStates, 
				overlayPositions, isNeedAddIconWithoutMerge);

			var transformationModels = CreateModels(mergedPositions, token);
			model.TransformationModels = transformationModels;

			if (isNeedLanding)
			{
				model.LandingModels = CreateModels(statesPositions, token);
			}

			tcs.SetResult(model);
			return tcs.Task;
		}

		public IList<OverlayIconModel> GetLandingModels(IDictionary<int ,PositionState> positionsStates, CancellationToken token)
		{
			if (positionsStates == null || positionsStates.Count == 0)
			{
				return new List<OverlayIconModel>();
			}

			var overlayPositions = IconsModels.Select(m => m.PositionModel).ToList();
			var statesPositions = _positionsProvider.GetLandingPositions(positionsStates, overlayPositions);

			return CreateModels(statesPositions, token);
		}

		public IList<OverlayIconModel> GetShowedModels()
		{
			return IconsModels.Select(m => m).Where(m => m.IsAttachedToPosition).ToList();
		}

		/// <summary>
		/// Detaches and disposes each tracked model, then removes any remaining holder children so
		/// the holder ends empty. Before Initialize, only the disposal and clearing happen.
		/// </summary>
		public void ResetCreatedIconsModels()
		{
			foreach (var model in IconsModels)
			{
				_slotIconsHolder?.RemoveChild(model.IconGameComponent);
				
				model.Dispose();
			}

			IconsModels.Clear();

			if (_slotIconsHolder?.Children.Count > 0)
			{
				_slotIconsHolder.RemoveAllChildren();
			}
		}

		/// <summary>
		/// Collects tracked models at a different position that share at least one entry with a
		/// transformed position. For example, a transformed model covering entries A, B and C
		/// matches a tracked one covering C and D. A model that overlaps several transformed
		/// positions is added once per overlap.
		/// </summary>
		public IList<OverlayIconModel> GetModelsToDelete(IList<OverlayIconModel> transformedIconsModels)
		{
			var modelsToDelete = new List<OverlayIconModel>();

			if (transformedIconsModels == null)
			{
				return modelsToDelete;
			}

			var transformedPositions = transformedIconsModels.Select(m => m.PositionModel).ToList();

			foreach (var transformedPosition in transformedPositions)
			{
				var intersectedModels = IconsModels
					.Select(m => m)
					.Where(m => !transformedPosition.Equals(m.PositionModel)
					            && transformedPosition.Positions.Intersect(m.PositionModel.Positions).Any()).ToList();

				if (intersectedModels.Count > 0)
				{
					modelsToDelete.AddRange(intersectedModels);
				}
			}
			return modelsToDelete;
		}

		public IList<OverlayIconModel> GetLandingModelsToDelete(IList<OverlayIconModel> landingIconsModels)
		{
			var modelsToDelete = new List<OverlayIconModel>();

			foreach (var model in landingIconsModels)
			{
				if (model.PositionModel.TransformationType != TransformationType.None)
				{
					var intersectedModels = IconsModels
						.Select(m => m)
						.Where(m => m.PositionModel.TransformationType == TransformationType.Static
							&& model.PositionModel.Equals(m.PositionModel))
						.ToList();

					if (intersectedModels.Count > 0)
					{
						modelsToDelete.AddRange(intersectedModels);
					}
				}
			}

			return modelsToDelete;
		}

		/// <summary>
		/// Drops every tracked model whose position equals the given one. Unlike reset, nothing is
		/// disposed here.
		/// </summary>
		public void DeleteIconsModels(IList<OverlayIconModel> models)
		{
			foreach (var model in models)
			{
				_slotIconsHolder.RemoveChild(model.IconGameComponent);
				IconsModels.RemoveAll(m => m.PositionModel.Equals(model.PositionModel));
			}
		}

		/// <summary>
		/// Positions of type None get no model. If cancellation is requested, every tracked model
		/// is reset, not only the ones from this call, and an empty list is returned.
		/// </summary>
		private IList<OverlayIconModel> CreateModels(IList<IconPositionsModel> positionsModels, CancellationToken token)
		{
			var models = new List<OverlayIconModel>();

			foreach (var positionsModel in positionsModels)
			{
				if (token.IsCancellationRequested)
				{
					break;
				}

				if (positionsModel.TransformationType == TransformationType.None)
				{
					continue;
				}
				
				var model = CreateIconModel(positionsModel, positionsModel.TransformationType, _iconSize);
				IconsModels.Add(model);

				SetIconModelInHolder(model);

				models.Add(model);
			}

			if (token.IsCancellationRequested)
			{
				ResetCreatedIconsModels();
				models = new List<OverlayIconModel>();
			}

			return models;
		}
		
		private OverlayIconModel CreateIconModel(IconPositionsModel model, TransformationType transformationType, Vector2D symbolSize)
		{
			var rect = new Rectangle(model.Reel, model.Line, 1, model.PositionsCount);

			var iconComponent = transformationType == TransformationType.Dynamic 
				? _iconsBuilder.BuildIconGameComponent(rect.Size()) 
				: _iconsBuilder.BuildIconGameComponent();
			
			return new OverlayIconModel(iconComponent, rect, symbolSize, model);
		}
		
		/// <summary>
		/// IsActive keeps a component from being attached twice.
		/// </summary>
		private void SetIconModelInHolder(OverlayIconModel model)
		{
			if (!model.IsActive)
			{
				model.IsActive = true;
				_slotIconsHolder.AddChild(model.IconGameComponent);
			}
		}
	}
}
