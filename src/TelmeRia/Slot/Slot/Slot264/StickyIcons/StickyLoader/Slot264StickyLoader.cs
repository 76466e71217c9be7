/*
 * Creates a sticky icon scene for every icon in every mapping, plus a flying icon scene when
 * shadows are loaded. Each one is placed at its reel-and-line cell of the mapping's reel engine
 * and added to the mapping's sticky or fly holder. All loads are started together and awaited as
 * one. A cancellation ends the wait silently, while other exceptions still propagate. The flying
 * icon template is chosen once per mapping from where that engine's respins start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using TelmeRia.Shared.Slot.SlotCommon.Slot264;
using TelmeRia.Slot.Slot.Slot264.Mapping;
using TelmeRia.Slot.Slot.Slot264.ResponseProvider;
using Monosyne;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot264.StickyIcons.StickyLoader
{
    class Slot264StickyLoader : ISlot264StickyLoader
    {
        private readonly IStageHolder _stageHolder;
        private readonly SlotUiControlFactory _uiControlFactory;
        private readonly Slot264Config _slotConfig;

        public Slot264StickyLoader(IStageHolder stageHolder,
                                   SlotUiControlFactory uiControlFactory,
                                   Slot264Config slotConfig)
        {
            _stageHolder = stageHolder;
            _uiControlFactory = uiControlFactory;
            _slotConfig = slotConfig;
        }

        public async Task LoadStickyObjectsAsync<T>(IReadOnlyList<Slot264ReelEngineMapping> mappings, bool isShadowsLoaded)
            where T : Slot264StickyIconUiControl
        {
            try
            {
                var stickyIconsLoadingTasks = new List<Task<Slot264StickedIcon>>();
                foreach (var mapping in mappings)
                {
                    // A respin start index divisible by GameFieldLength picks the right-hand
                    // flying icon. With a length of 5, index 5 or 0 gives "fly_icon_right", and
                    // index 3 gives "fly_icon_left".
                    var isRespinsStartAtRightMonitor = _slotConfig.Respins.RespinEnginesStartIndexes[mapping.EngineIndex] % _slotConfig.Regular.GameFieldLength == 0;
                    var flyingIconName = isRespinsStartAtRightMonitor ? "fly_icon_right" : "fly_icon_left";

                    // The icons are ordered from the highest reel down, so their loading tasks are
                    // created and started in that order.
                    var tasks = mapping.IconsToStick
                                       .OrderByDescending(i => i.Icon.Reel)
                                       .ToList()
                                       .Select(i => LoadStickyObjectAsync<T>(i, "sticky_icons", flyingIconName, mapping.ReelEngine, mapping.StickyHolder, mapping.FlyHolder, isShadowsLoaded))
                                       .ToList();
                    stickyIconsLoadingTasks.AddRange(tasks);
                }

                // WhenAll waits for every task. A cancelled load surfaces as an
                // OperationCanceledException, which is caught and ignored here.
                await Task.WhenAll(stickyIconsLoadingTasks);
            }
            catch (OperationCanceledException)
            {
            }
        }

        private async Task<Slot264StickedIcon> LoadStickyObjectAsync<T>(Slot264StickedIcon icon,
                                                                        string stickyIconName,
                                                                        string flyingIconName,
                                                                        ReelEngine reelEngine,
                                                                        AbstractNode stickyHolder,
                                                                        AbstractNode flyHolder,
                                                                        bool isShadowsLoaded)
            where T : Slot264StickyIconUiControl
        {
            // The position is computed from the reel and line before any await.
            var iconPosition = GetPosition(reelEngine, icon.Icon.Reel, icon.Icon.Line);

            // The cancellation token is read from whichever stage is current at the time of this
            // call.
            icon.StickyIconScene = await _uiControlFactory.CreateAndInitializeAsync<T>(_stageHolder.CurrentStage.StageCancellationToken, stickyIconName);
            icon.StickyIconScene.Node.TransformModel.Position = iconPosition;
            stickyHolder.AddChild(icon.StickyIconScene);

            // Without shadows, no flying icon is created, and FlyingIconScene is left as it was.
            if (!isShadowsLoaded)
                return icon;

            // The flying icon sits at the same cell position as the sticky icon but is added under
            // the fly holder.
            icon.FlyingIconScene = await _uiControlFactory.CreateAndInitializeAsync<T>(_stageHolder.CurrentStage.StageCancellationToken, flyingIconName);
            icon.FlyingIconScene.Node.TransformModel.Position = iconPosition;
            flyHolder.AddChild(icon.FlyingIconScene);

            return icon;
        }

        protected Vector2D GetPosition(ReelEngine engine, int reelIndex, int lineIndex)
        {
            return new Vector2D(engine.ReelConfig.SymbolSize.X * reelIndex, engine.ReelConfig.SymbolSize.Y * lineIndex);
        }
    }
}
