/*
 * Overlays sticky-icon objects on the first reel engine during free spins. On free-spin entry it
 * loads one overlay for each new sticky position in the current response and plays each overlay's
 * transition in turn. At the end of free spins it writes the sticky icon into those reel cells and
 * disposes the overlays. As reels stop, overlays on cells holding the substitute icon are hidden,
 * and the show and hide events restore or hide them. Overlays are keyed by a flat cell index that
 * the dictionary and the hidden-position list share. Initialize sets the holder, engine, reel
 * count and launcher that every handler relies on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot199.Components;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using Index = Monosyne.Entities.Index;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot238
{
    internal class Slot238StickyIconComponent : MultiEngineStickyIconComponent,
        IListener<Slot238ShowStickyIconsEvent>,
        IListener<Slot238HideStickyIconsEvent>
    {
        private const string WildFileTemplate = "slot/sticky_icons/icon_{0}.object";

        /// <summary>
        /// Icons whose transitions have finished. StickIcons uses this list to skip positions it
        /// has already handled.
        /// </summary>
        private readonly List<IconIndex> _stickedIcons = new List<IconIndex>();
        private readonly OverlayIconsAnimationComparer _overlayIconsAnimationComparer = new OverlayIconsAnimationComparer();
        private readonly int _stickyIcon;
        private readonly int _substituteIcon;
        private ActionLauncher _actionLauncher;
        private AbstractNode _stickyHolder;
        private Index _drawableIndex;
        private ReelEngine _reelEngine;
        /// <summary>
        /// A position can be added more than once. Showing only sets Hidden back to false, so
        /// repeated entries just repeat that assignment.
        /// </summary>
        private readonly List<int> _hidedStickyIconPositions = new List<int>();
        private int _reelCount;
        /// <summary>
        /// Cells in the current response that hold the substitute icon. The list is rebuilt when
        /// reel 0 stops and reused by the hide event.
        /// </summary>
        private readonly List<IconIndex> _wildIcons = new List<IconIndex>();
        /// <summary>
        /// Overlay nodes keyed by GetIconPosition, with at most one node per cell.
        /// </summary>
        private readonly Dictionary<int, AbstractNode> _stickyObjectsDictionary = new Dictionary<int, AbstractNode>();

        public Slot238StickyIconComponent(int stickyIcon, int substituteIcon)
            : base(Array.Empty<int>())
        {
            _stickyIcon = stickyIcon;
            _substituteIcon = substituteIcon;
        }

        public override void Initialize()
        {
            base.Initialize();

            // The holder name is a format string; index 0 selects the holder for the first engine.
            var nodeName = MultiEnviroment.MultiSlotParams.Params[0].ResourceConvention.AnimIconHolderName;
            _stickyHolder = MachineEnvironment.SlotScene.BfSearch<AbstractNode>(string.Format(nodeName, 0));
            _reelEngine = MultiEnviroment.MultiReelEngines.ReelEngines[0];
            // Used as the row stride in GetIconPosition.
            _reelCount = MachineEnvironment.ReelsGame.ReelEngine.ReelConfig.ReelCount;
            _actionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse, MachineEnvironment.CancellationTokenSource);
            _drawableIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            // Hooked here rather than in Subscribe. Unsubscribe removes it only if _reelEngine was
            // set.
            _reelEngine.ReelStoped += OnReelStopped;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.FreeSpin.Entering += OnFreeSpinEntered;
            GameStateMachine.EndOfFreeSpins.Entered += OnEndOfFreeSpinsEntered;
            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            // GameStateMachine and _reelEngine are null-checked, so Unsubscribe also works when
            // they were never set.
            MachineEnvironment.EventAggregator.RemoveListener(this);

            if (GameStateMachine != null)
            {
                GameStateMachine.FreeSpin.Entering -= OnFreeSpinEntered;
                GameStateMachine.EndOfFreeSpins.Entered -= OnEndOfFreeSpinsEntered;
            }

            if (_reelEngine != null)
            {
                _reelEngine.ReelStoped -= OnReelStopped;
            }

            base.Unsubscribe();
        }

        private void OnReelStopped(int reelIndex)
        {
            // Later reels reuse the list built when reel 0 stopped.
            if (reelIndex == 0)
            {
                _wildIcons.Clear();
                _wildIcons.AddRange(CurrentResponse.FindIcons(_substituteIcon));
            }

            if (_wildIcons.Count > 0)
            {
                // Nothing is stuck yet, so there is nothing to hide.
                if (_stickyObjectsDictionary.Count == 0)
                {
                    return;
                }

                // Only cells on the reel that just stopped are hidden, so overlays disappear reel
                // by reel as the reels land.
                var iconsToHide = _wildIcons.Where(i => i.Reel == reelIndex).ToList();
                HideStickyIcons(iconsToHide);
            }
        }

        private void OnFreeSpinEntered()
        {
            // StickIcons is async void, so this handler returns before the transitions finish.
            StickIcons();
        }

        private void OnEndOfFreeSpinsEntered()
        {
            SwapWildIcons();
            UnStickIcons();
        }

        public void Handle(Slot238HideStickyIconsEvent message)
        {
            HideStickyIcons(_wildIcons);
        }

        public void Handle(Slot238ShowStickyIconsEvent message)
        {
            ShowHiddenStickyIcons();
        }

        private async void StickIcons()
        {
            // If cancellation was requested, nothing is stuck.
            if (MultiEnviroment.CancellationTokenSource.IsCancellationRequested)
            {
                return;
            }

            var stickIndices = CurrentResponse.FromStickyIndexes();
            if (stickIndices.Count == 0)
            {
                return;
            }

            // Except also removes duplicates, and with the comparer it drops icons stuck on an
            // earlier entry, so re-entering free spins adds only new positions.
            var iconsToStick = stickIndices.Except(_stickedIcons, _overlayIconsAnimationComparer).ToList();
            if (iconsToStick.Count == 0)
            {
                return;
            }

            // The leading zero-length action keeps the sequence non-empty even when every position
            // already has an overlay.
            var stickIconActionList = new List<AbstractIntervalAction>{new EmptyIntervalAction(0f)};
            foreach (var icon in iconsToStick)
            {
                var iconPosition = GetIconPosition(icon.Reel, icon.Line);
                // Prevents a second Add for the same cell, which Dictionary.Add would reject by
                // throwing.
                if (!_stickyObjectsDictionary.ContainsKey(iconPosition))
                {
                    var stickyIcon = LoadStickyObject(_stickyIcon, icon.Reel, icon.Line);
                    stickIconActionList.Add(new FuncIntervalAction((() => stickyIcon.PostStateMachineEventAsync("transition")), true));
                    // The overlay is registered before its transition plays, so hide events during
                    // the animation already find it.
                    _stickyObjectsDictionary.Add(iconPosition, stickyIcon);
                }
            }

            await _actionLauncher.StartActionAsync(new SequenceInterval(stickIconActionList));
            // Icons are recorded as stuck only after every transition has finished.
            _stickedIcons.AddRange(iconsToStick);
        }

        /// <summary>
        /// Positions with no overlay node are skipped, so icons passed in need not already be
        /// stuck.
        /// </summary>
        private void HideStickyIcons(List<IconIndex> iconsToHide)
        {
            foreach (var icon in iconsToHide)
            {
                var iconPosition = GetIconPosition(icon.Reel, icon.Line);
                if (!_stickyObjectsDictionary.TryGetValue(iconPosition, out var stickyNode))
                {
                    continue;
                }

                stickyNode.Hidden = true;
                _hidedStickyIconPositions.Add(iconPosition);
            }
        }

        private void ShowHiddenStickyIcons()
        {
            if (_hidedStickyIconPositions.Count == 0)
            {
                return;
            }

            foreach (var iconPosition in _hidedStickyIconPositions)
            {
                if (_stickyObjectsDictionary.ContainsKey(iconPosition))
                {
                    // Looks up the same node that the key maps to in the dictionary.
                    _stickyObjectsDictionary.First(i => i.Key == iconPosition).Value.Hidden = false;
                }
            }

            // Cleared so that a later show does nothing until something is hidden again.
            _hidedStickyIconPositions.Clear();
        }

        private void SwapWildIcons()
        {
            // Reads the sticky positions again from the current response. The sticky icon is
            // written into each stopped entity before UnStickIcons removes the overlays.
            var stickSpinIcons = CurrentResponse.FromStickyIndexes();
            foreach (var stickIcon in stickSpinIcons)
            {
                var entity = _reelEngine.GetStopedEntity(stickIcon.Reel, stickIcon.Line);
                entity.Set(_drawableIndex, _stickyIcon);
            }
        }

        private int GetIconPosition(int reel, int line)
        {
            return line * _reelCount + reel;
        }

        private AbstractNode LoadStickyObject(int iconId, int reelIndex, int lineIndex)
        {
            var file = string.Format(WildFileTemplate, iconId);
            var node = MachineEnvironment.ResourceFactory.Load<AbstractNode>(file);
            node.TransformModel.Position = GetPositionInReels(reelIndex, lineIndex);
            _stickyHolder.AddChild(node);
            return node;
        }

        private Vector2D GetPositionInReels(int reelIndex, int lineIndex)
        {
            return new Vector2D(_reelEngine.ReelConfig.SymbolSize.X * reelIndex,
                _reelEngine.ReelConfig.SymbolSize.Y * lineIndex);
        }

        private void UnStickIcons()
        {
            // Disposes every overlay and forgets the stuck icons, so the next free-spin entry
            // starts over. Hidden positions are not cleared here.
            _stickyObjectsDictionary.ForEach(x => x.Value.RemoveFromParentAndDispose());
            _stickyObjectsDictionary.Clear();
            _stickedIcons.Clear();
        }

        public override void Unload(LoadContext context)
        {
            // Overlays are removed on unload as well as at the end of free spins.
            UnStickIcons();
            base.Unload(context);
        }

        public override void Dispose()
        {
            // The null check covers the case where Initialize never created the launcher.
            _actionLauncher?.Dispose();
            base.Dispose();
        }
    }
}
