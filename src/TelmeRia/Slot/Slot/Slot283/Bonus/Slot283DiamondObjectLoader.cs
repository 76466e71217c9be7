/*
 * Creates one diamond control per substitute icon in the current spin response, places each at its
 * reel cell and attaches it under the scene's FlyItemsStartHolders node. LoadStickyObjectsAsync
 * finds the icons and picks the reel engine and the type id, then loads all controls in parallel.
 * Each load reads those fields, so they must be set before the loads start. A cancelled stage
 * yields an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Scene;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot283.Bonus
{
    public class Slot283DiamondObjectLoader
    {
        private readonly IStageHolder _stageHolder;
        private readonly SlotUiControlFactory _uiControlFactory;
        private readonly IMultiReelEngine _multiReelEngine;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly Slot283SubstituteConfig _substituteConfig;
        /// <summary>
        /// Resolved on first use, so the scene must contain the node by the time the first control
        /// is attached.
        /// </summary>
        private readonly Lazy<AbstractNode> _startHolder;
        private ReelEngine _reelEngine;
        /// <summary>
        /// Shared by every control created in one call; when no icons are found it keeps its
        /// previous value.
        /// </summary>
        private int _diamondTypeId;

        public Slot283DiamondObjectLoader(IStageHolder stageHolder, SlotUiControlFactory uiControlFactory, IMultiReelEngine multiReelEngine, ISlotSceneProvider slotSceneProvider, IResponseProvider<SpinResponse> responseProvider,               Slot283SubstituteConfig substituteConfig)
        {
            _stageHolder = stageHolder;
            _uiControlFactory = uiControlFactory;
            _multiReelEngine = multiReelEngine;
            _responseProvider = responseProvider;
            _substituteConfig = substituteConfig;
            _startHolder = new Lazy<AbstractNode>(() => slotSceneProvider.SlotScene.FindById<AbstractNode>("FlyItemsStartHolders"));
        }

        public async Task<List<T>> LoadStickyObjectsAsync<T>() where T : UiControl, IMovableIcon
        {
            IList<IconIndex> diamondIcons = _responseProvider.Current.FindIcons(_substituteConfig.SubstituteIcons);
            _reelEngine = _multiReelEngine.ReelEngines.First();
            if (!diamondIcons.IsNullOrEmpty())
            {
                // The type id is the reel index of the first found icon: a first diamond on reel 3
                // makes every control load with id 3.
                _diamondTypeId = diamondIcons.First().Reel;
            }

            try
            {
                // Task.WhenAll keeps icon order in the result; no icons gives an empty list.
                var loadedObjects = await Task.WhenAll(diamondIcons.Select(LoadStickyObjectAsync<T>));
                return loadedObjects.ToList();
            }
            catch (OperationCanceledException)
            {
                return new List<T>();
            }
        }

        private async Task<T> LoadStickyObjectAsync<T>(IconIndex icon) where T: UiControl, IMovableIcon
        {
            var instance = await _uiControlFactory.CreateAndInitializeAsync<T>(_stageHolder.CurrentStage.StageCancellationToken, _diamondTypeId);
            instance.ThrowCanceledIfNull();

            var point = new Point(icon.Reel, icon.Line);
            var position = GetPosition(_reelEngine, point.X, point.Y);
            instance.TransformModel.Position = position;
            _startHolder.Value.AddChild(instance);

            return instance;
        }

        protected Vector2D GetPosition(IReelEngine engine, int reelIndex, int lineIndex)
        {
            return new Vector2D(engine.ReelConfig.SymbolSize.X * reelIndex, engine.ReelConfig.SymbolSize.Y * lineIndex);
        }
    }
}
