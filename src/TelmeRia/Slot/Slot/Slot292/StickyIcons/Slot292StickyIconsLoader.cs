/*
 * Creates sticky-icon controls for a list of icon draw indexes and places each one over its reel
 * cell inside a holder node of the slot scene. All loads start together and are awaited with
 * Task.WhenAll. Each load creates a control with the current stage's cancellation token and
 * converts the draw index to a reel and line. It then asks the position provider for that cell's
 * position and adds the control to the holder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Shared;
using TelmeRia.Slot.Slot.Slot270.StickyWatermarks;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Scene.V3;
using Slots.Common.StagesBase;
using Monosyne;
using ReelsEngine.V2ToV3Migration;
using IStageHolder = Slots.Common.StagesBase.IStageHolder;
using ISlotSceneProvider = TelmeRia.Slot.Scene.ISlotSceneProvider;
using UiControl = Slots.Common.Screen.UiControl;

namespace TelmeRia.Slot.Slot.Slot292.StickyIcons;

public class Slot292StickyIconsLoader : ISlot292StickyIconsLoader
{
    private readonly IStageHolder _stageHolder;
    private readonly SlotUiControlFactory _uiControlFactory;
    private readonly IReelEngine _reelEngine;
    private readonly IGraphicsSlotParams _slotParams;
    private readonly ISlotSceneProvider _slotSceneProvider;
    private readonly ISlotIconsPositionProvider _iconsPositionProvider;
    private readonly string _holderName;
    private readonly Lazy<AbstractNode> _holder;

    public Slot292StickyIconsLoader(
        IStageHolder stageHolder,
        SlotUiControlFactory uiControlFactory,
        IReelEngine reelEngine,
        IGraphicsSlotParams slotParams,
        ISlotSceneProvider slotSceneProvider,
        ISlotIconsPositionProvider iconsPositionProvider,
        string holderName)
    {
        _stageHolder = stageHolder;
        _uiControlFactory = uiControlFactory;
        _reelEngine = reelEngine;
        _slotParams = slotParams;
        _slotSceneProvider = slotSceneProvider;
        _iconsPositionProvider = iconsPositionProvider;
        _holderName = holderName;
        // Lazy defers the FindById until the first control is added, so the scene is not searched
        // when the loader is constructed, and later lookups reuse the found node.
        _holder = new Lazy<AbstractNode>(GetWatermarkHolder);
    }

    private AbstractNode GetWatermarkHolder()
    {
        return _slotSceneProvider.SlotScene.FindById<AbstractNode>(_holderName);
    }

    public async  Task<List<T>> LoadStickyIconsAsync<T>(IList<int> iconDrawIndexList) where T : Slot292StickyIconUiControl
    {
        try
        {
            return (await Task.WhenAll(iconDrawIndexList.Select(LoadStickyObjectAsync<T>))).ToList();
        }
        catch (OperationCanceledException)
        {
            return new List<T>();
        }
    }

    private async Task<T> LoadStickyObjectAsync<T>(int iconDrawIndex) where T : Slot292StickyIconUiControl
    {
        var stickyObject = await _uiControlFactory.CreateAndInitializeAsync<T>(_stageHolder.CurrentStage.StageCancellationToken);
       
        // Only the Reel and Line of the converted index are used, as the point's X and Y.
        var iconIndex = iconDrawIndex.GetIndex(
            _slotParams.ReelCount,
            iconId: 0);
        var point = new Point(iconIndex.Reel, iconIndex.Line);
        var position = _iconsPositionProvider.GetPosition(
            _reelEngine,
            point.X,
            point.Y);

        // Position is set from the reel engine's cell position before the control is attached to
        // the holder.
        stickyObject.TransformModel.Position = position;
        _holder.Value.AddChild(stickyObject);
        return stickyObject;
    }
}
