/*
 * Draws copies of chosen icons as an overlay for one reel engine, so those icons stay visible
 * above the reels. At construction the renderer takes the engine, icon model and icons holder node
 * for the engine index in its DTO, adds a fresh IconsNode under that holder, and subscribes to
 * reel stops. Icons arrive in two ways: all at once through PreStickIcons, or one reel at a time
 * as each reel stops, read from the response holder's sub-view reels. Both ways go through
 * StickIcon, which keeps only the DTO's sticky ids and skips cells already drawn. UnStickIcons
 * empties the overlay, and Dispose drops the reel-stop subscription.
 */
namespace TelmeRia.Slot.Slot.Slot280.Slots.AllMine.StickyIcons
{
    using System;
	using System.Collections.Generic;
	using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using Monosyne;
    using Monosyne.Scene.V3;

    using Core.BaseGame;
    using Core.ReelsSceneObjects;

    using Shared.Slot.MultiEngine;
    using global::ReelsEngine;
    using global::ReelsEngine.V2ToV3Migration;

    using TelmeRia.Core;
	using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
    using TelmeRia.Shared.Slot.ReelEngineInfra;
    using TelmeRia.Slot.MultiEngine;
    using TelmeRia.Slot.Scene;
	using TelmeRia.Slot.Slot.Slot280.ReelCopier;
	using TelmeRia.Slot.Slot.Slot280.ReSpins.StickyIcons.Sticky;
	using TelmeRia.Slot.Slot.Slot280.Slots.PearlsFromTheDeep.ReSpins.FiveIconsRespin;
    using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes.ModeHolders;

    using global::ReelsEngine.ReelsSceneObjects;

    using TelmeRia.Slot.Slot.Slot280.SlotSwitcher;
    using TelmeRia.Slot.Slot.Slot280.SlotConfiguration;

    using XLog;

    internal class Slot280AMStickyIconRenderer : ISlot280StickyIconRenderer
    {
        public bool IsActive { get; set; }

        private readonly IMultiEngineResponseHolder _responseHolder;
        /// <summary>
        /// Records the cells already drawn as reel, line and icon id. List.Contains compares
        /// entries using IconIndex equality, and that check is what stops a second copy being drawn
        /// in the same cell.
        /// </summary>
        private readonly List<IconIndex> _stickedIcons = new List<IconIndex>();
        private readonly Slot280AMStickyIconRendererDto _stickyDto;
        private readonly IIconModel _iconModel;
        private readonly IReelEngine _reelEngine;
        private readonly IReelsIconsObject _stickyIconNode;

        public Slot280AMStickyIconRenderer(IMultiReelEngine multiReelEngine, 
            TelmeRia.Shared.Slot.EnvironmentComponents.Decorators.IMultiIconModel multiIconModel,
            ISlotSceneProvider sceneProvider,
            IMultiEngineSlotParams slotParams,
            IMultiEngineResponseHolder responseHolder,
            Slot280AMStickyIconRendererDto stickyDto)
        {
            _responseHolder = responseHolder;
            _stickyDto = stickyDto;

            // The engine and the icon model are chosen once, by the DTO's engine index. That index
            // must be valid for both collections, or construction fails.
            _reelEngine = multiReelEngine.ReelEngines[_stickyDto.EngineIndex];
            _iconModel = multiIconModel.IconModels[_stickyDto.EngineIndex];

            // The holder name is a format string, and the engine index is inserted into it. For
            // engine 2, "{0}" in the name becomes "2". If the name has no placeholder, it is used
            // unchanged.
            var iconsHolderName = slotParams.Params[_stickyDto.EngineIndex].ResourceConvention.IconsHolderName;
            var holderObject = sceneProvider.SlotScene.FindById<Monosyne.Scene.V3.AbstractNode>(string.Format(iconsHolderName, _stickyDto.EngineIndex));

            // The new node becomes a child of the engine's icons holder, so sticky icons render
            // inside that holder. It is kept so that icons can be added to it and cleared from it
            // later.
            var node = new IconsNode(sceneProvider.SlotScene.Game);
            node.Initialize();
            holderObject.AddChild(node);
            _stickyIconNode = node;

            // This subscription is undone in Dispose. Until Dispose runs, every reel stop of this
            // engine calls OnReelStopped.
            _reelEngine.ReelStoped += OnReelStopped;
        }

        /// <summary>
        /// viewReels is indexed as [reel][line], and every cell is passed to StickIcon. A 5x3 view
        /// makes 15 calls, and StickIcon drops the ids that are not sticky.
        /// </summary>
        public void PreStickIcons(System.Collections.Generic.List<System.Collections.Generic.List<int>> viewReels)
        {
            for (int i = 0; i < viewReels.Count; i++)
            {
                for (int j = 0; j < viewReels[i].Count; j++)
                {
                    var iconIndex = viewReels[i][j];
                    
                    StickIcon(i, j, iconIndex);
                }
            }
        }

        /// <summary>
        /// Reads the column of the reel that just stopped from this engine's current sub-view
        /// reels. Sticky icons therefore appear reel by reel as the spin settles.
        /// </summary>
        private void OnReelStopped(int reelIndex)
        {
            var reels = _responseHolder.SubViewReels[_stickyDto.EngineIndex][reelIndex];
            for (int lineIndex = 0; lineIndex < reels.Count; lineIndex++)
            {
                var iconIndex = reels[lineIndex];
                    
                StickIcon(reelIndex, lineIndex, iconIndex);
            }
        }

        /// <summary>
        /// Has two guards: ids not in the DTO list are ignored, and a cell already holding the same
        /// id is skipped. So pre-sticking a result and then stopping on that same result draws only
        /// one copy.
        /// </summary>
        private void StickIcon(int reelIndex, int lineIndex, int iconId)
        {
            if (!_stickyDto.StickyIconsIds.Contains(iconId))
            {
                return;
            }

            var iconIndex = new IconIndex(reelIndex, lineIndex, iconId);

            if (_stickedIcons.Contains(iconIndex))
            {
                return;
            }

            var icon = _iconModel.Icon(iconId, false);
            // The position is asked from the engine for that reel and line when the icon is stuck,
            // so it follows the engine's reel layout.
            var position = _reelEngine.GetIconPositionOnReels(reelIndex, lineIndex);

            _stickyIconNode.DrawableIcons.Add(new IconsInfo()
            {
                Icon = icon,
                Id = iconId,
                Position = position
            });
            _stickedIcons.Add(iconIndex);
        }

        /// <summary>
        /// Clears the tracking list and the drawn icons together. If only the drawn icons were
        /// cleared, the tracking list would block those cells from being stuck again. If only the
        /// tracking list were cleared, the same cells could be drawn twice.
        /// </summary>
        public void UnStickIcons()
        {
            _stickedIcons.Clear();
            _stickyIconNode.DrawableIcons.Clear();
        }

        /// <summary>
        /// This renderer has no win animation, so the returned task is already complete.
        /// </summary>
        public Task PlayWinAnimationAsync(CancellationToken token)
        {
            return Task.CompletedTask;
        }

        public void Dispose()
        {
            _reelEngine.ReelStoped -= OnReelStopped;
        }
    }

    /// <summary>
    /// Carries the engine index and the list of icon ids that stick, for one renderer.
    /// </summary>
    internal class Slot280AMStickyIconRendererDto
    {
        public int EngineIndex { get; }
        public IList<int> StickyIconsIds { get; }

        public Slot280AMStickyIconRendererDto(int engineIndex, IList<int> stickyIconsIds)
        {
            EngineIndex = engineIndex;
            StickyIconsIds = stickyIconsIds;
        }
    }
}
