/*
 * Creates sticky watermark UI controls for dynamic icons and places them in a holder node in the
 * slot scene. All icons are created concurrently, each with the current stage's cancellation
 * token. Each control is then positioned on its reel cell through the icons position provider,
 * attached to the holder, and given the icon's value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.Machine;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot270.StickyWatermarks
{
    public class Slot270StickyWatermarkLoader : ISlot270StickyWatermarkLoader
    {
        private readonly IStageHolder _stageHolder;
        private readonly SlotUiControlFactory _uiControlFactory;
        private readonly IReelEngine _reelEngine;
        private readonly IGraphicsSlotParams _slotParams;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly ISlotIconsPositionProvider _iconsPositionProvider;
        private readonly string _holderName;
        /// <summary>
        /// The holder lookup by the configured id is deferred to the first load, so the scene only
        /// needs to exist by then.
        /// </summary>
        private readonly System.Lazy<AbstractNode> _holder;

        public Slot270StickyWatermarkLoader(IStageHolder stageHolder, SlotUiControlFactory uiControlFactory, IReelEngine reelEngine, IGraphicsSlotParams slotParams, ISlotSceneProvider slotSceneProvider, ISlotIconsPositionProvider iconsPositionProvider,
            string holderName)
        {
            _stageHolder = stageHolder;
            _uiControlFactory = uiControlFactory;
            _reelEngine = reelEngine;
            _slotParams = slotParams;
            _slotSceneProvider = slotSceneProvider;
            _iconsPositionProvider = iconsPositionProvider;
            _holderName = holderName;
            _holder = new System.Lazy<AbstractNode>(GetWatermarkHolder);
        }

        private AbstractNode GetWatermarkHolder()
        {
            return _slotSceneProvider.SlotScene.FindById<AbstractNode>(_holderName);
        }

        public async Task<List<T>> LoadStickyObjectsAsync<T>(IList<DynamicIcon> icons) where T : Slot270StickyWatermarkUiControl
        {
            try
            {
                // Task.WhenAll keeps the results in icon order; an empty input gives an empty
                // list.
                return (await Task.WhenAll(icons.Select(LoadStickyObjectAsync<T>))).ToList();
            }
            catch (System.OperationCanceledException)
            {
                // Stage cancellation, surfacing as OperationCanceledException, ends in an empty
                // list; other exceptions still propagate.
                return new List<T>();
            }
        }

        private async Task<T> LoadStickyObjectAsync<T>(DynamicIcon icon) where T : Slot270StickyWatermarkUiControl
        {
            var stickyObject = await _uiControlFactory.CreateAndInitializeAsync<T>(_stageHolder.CurrentStage.StageCancellationToken);
            var iconIndex = icon.position.GetIndex(_slotParams.ReelCount);
            var iconDisplayPosition = new Point(iconIndex.Reel, iconIndex.Line);

            var position = _iconsPositionProvider.GetPosition(_reelEngine, iconDisplayPosition.X, iconDisplayPosition.Y);
            stickyObject.TransformModel.Position = position;
            _holder.Value.AddChild(stickyObject);
            stickyObject.SetValue(icon.value);
            return stickyObject;
        }
    }
}
