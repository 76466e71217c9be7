/*
 * Creates scatter pick items on the reel grid. LoadScatterGameObjectAsync builds one item per icon
 * position in parallel, chooses a prefab by row, places each item at its cell's offset by symbol
 * size, and adds it under the scatter pick holder node. Results keep the input order, and a
 * cancellation during loading yields an empty list instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Scene.V2;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.StagesBase;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot270.ScatterGame
{
    public class Slot270ScatterGameObjectLoader : IScatterGameObjectLoader
    {
        private readonly IStageHolder _stageHolder;
        private readonly SlotUiControlFactory _uiControlFactory;
        private readonly IReelEngine _reelEngine;
        private readonly IGraphicsSlotParams _slotParams;
        private readonly Lazy<AbstractNode> _holder;

        public Slot270ScatterGameObjectLoader(
            IStageHolder stageHolder,
            SlotUiControlFactory uiControlFactory,
            IReelEngine reelEngine,
            IGraphicsSlotParams slotParams,
            ISlotSceneProvider slotSceneProvider
        )
        {
            _stageHolder = stageHolder;
            _uiControlFactory = uiControlFactory;
            _reelEngine = reelEngine;
            _slotParams = slotParams;

            _holder = new Lazy<AbstractNode>(() => slotSceneProvider
                .SlotScene
                .FindById<AbstractNode>("ScatterPickHolder"));
        }

        public async Task<List<T>> LoadScatterGameObjectAsync<T>(IList<IconIndex> icons)
            where T : Slot270ScatterGameItemUiControl
        {
            try
            {
                // Task.WhenAll returns the results in the order of icons, so item i belongs to
                // icons[i].
                var items = await Task.WhenAll(icons.Select(i => LoadStickyObjectAsync<T>(i)));

                return items.ToList();
            }
            catch (OperationCanceledException)
            {
                return new List<T>();
            }
        }

        private async Task<T> LoadStickyObjectAsync<T>(IconIndex iconIndex) where T : Slot270ScatterGameItemUiControl
        {
            // The bottom row, where Line equals LineCount - 1, uses Item_1; every other row uses
            // Item_0.
            var prefabName = iconIndex.Line != _slotParams.LineCount - 1 ? "Item_0" : "Item_1";

            // Each item is created with the current stage's token, read separately for each item.
            var cancellationToken = _stageHolder.CurrentStage.StageCancellationToken;
            var sObject = await _uiControlFactory
                .CreateAndInitializeAsync<T>(cancellationToken, prefabName);
            var position = GetPosition(_reelEngine, iconIndex.Reel, iconIndex.Line);
            sObject.TransformModel.Position = position;
            _holder.Value.AddChild(sObject);
            return sObject;
        }

        protected Vector2D GetPosition(IReelEngine engine, int reelIndex, int lineIndex)
        {
            return new Vector2D(engine.ReelConfig.SymbolSize.X * reelIndex, engine.ReelConfig.SymbolSize.Y * lineIndex);
        }
    }
}
