/*
 * Keeps wild icons stuck over the reels of engine 0 outside free spins. Sticky positions come from
 * the current response. They are applied for all reels when the init state exits, and per reel on
 * each reel stop. Each new position gets a wild object loaded into the anim-icon holder and is
 * recorded, so later calls skip positions already shown. The start or end of free spins and
 * unloading dispose every object and clear both lists together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.Slot.Slot199.Components;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot223;
using Monosyne;
using Monosyne.Events;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;
using Slots.Common.Utils.Machines;

namespace TelmeRia.Slot.Slot.Slot223
{
    internal class Slot223StickyIconComponent : MultiEngineStickyIconComponent
    {
        /// <summary>
        /// {0} is filled with the icon's drawable index.
        /// </summary>
        private const string WildFileTemplate = "slot/wild{0}.object";
        private const string StickySoundTemplate = "wild_sticky_{0}_sound";
        /// <summary>
        /// Positions already stuck; compared through the overlay comparer, so two equal positions
        /// are not stuck twice.
        /// </summary>
        private readonly List<IconIndex> _stickedIcons = new List<IconIndex>();
        private readonly List<AbstractNode> _stickyObjects = new List<AbstractNode>();
        private readonly Slot223Config _slotConfig;
        private AbstractNode _stickyHolder;
        private ReelEngine _reelEngine;
        private readonly OverlayIconsAnimationComparer _overlayIconsAnimationComparer = new OverlayIconsAnimationComparer();
        private readonly IActivityEngineDetector _fsDetector = new FreeSpinsActivityEngineDetector();

        public Slot223StickyIconComponent(Slot223Config slotConfig, params int[] staticEngineIndexes) : base(staticEngineIndexes)
        { 
            _slotConfig = slotConfig;
        }

        public override void Initialize()
        {
            base.Initialize();
            var pattern = MultiEnviroment.MultiSlotParams.Params[0].ResourceConvention.AnimIconHolderName;
            // The holder name comes from the first engine's resource convention, formatted with
            // index 0, and is found by breadth-first search of the slot scene.
            _stickyHolder = MachineEnvironment.SlotScene.BfSearch<AbstractNode>(string.Format(pattern, 0));

            _reelEngine = MultiEnviroment.MultiReelEngines.ReelEngines[0];
            _reelEngine.ReelStoped += OnReelStopped;
        }

        private AbstractNode LoadStickyObject(int iconId, int reelIndex, int lineIndex)
        {
            var stickyObject = MachineEnvironment.ResourceFactory.Load<AbstractNode>(string.Format(WildFileTemplate, iconId));
            stickyObject.TransformModel.Position = GetPositionInReels(reelIndex, lineIndex);
            _stickyHolder.AddChild(stickyObject);
            return stickyObject;
        }

        private void OnReelStopped(int reelIndex)
        {
            StickIcons(reelIndex);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.InitGame.Exited += InitGameOnExited;
            GameStateMachine.EndFreeSpinToIdle.Triggered += OnFreeSpinsEnded;
            GameStateMachine.ScatterToFreeSpin.Triggered += OnFreeSpinsStarted;
        }

        public override void Unsubscribe()
        {
            // Each event source is detached only if it was set, so Unsubscribe also runs when
            // Initialize or Subscribe did not.
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.Exited -= InitGameOnExited;
                GameStateMachine.EndFreeSpinToIdle.Triggered -= OnFreeSpinsEnded;
                GameStateMachine.ScatterToFreeSpin.Triggered -= OnFreeSpinsStarted;
            }
            if (_reelEngine != null)
            {
                _reelEngine.ReelStoped -= OnReelStopped;
            }
            base.Unsubscribe();
        }

        private void InitGameOnExited()
        {
            StickIcons();
        }

        private void OnFreeSpinsStarted(Event e)
        {
            UnStickIcons();
        }

        private void OnFreeSpinsEnded(Event e)
        {
            UnStickIcons();
        }

        /// <summary>
        /// A reel of -1 (the default) handles every reel at once without the show animation. A reel
        /// index handles only that reel, awaiting each icon's show before its loop.
        /// </summary>
        private async void StickIcons(int reel = -1)
        {
            if (MachineEnvironment.CancellationTokenSource.IsCancellationRequested) return;
            // Nothing sticks while free spins are active; any stickies are cleared when free spins
            // start.
            if (_fsDetector.IsActive(null, CurrentResponse, PreviousResponse)) return;
            var icons = CurrentResponse.FromStickyIndexes();
            if (icons.Count == 0) return;
            var newIcons = icons
                .Where(x => reel < 0 || x.Reel == reel)
                .Except(_stickedIcons, _overlayIconsAnimationComparer).ToList();
            if (newIcons.Count == 0) return;
            // One sound per batch, chosen by the first new icon's drawable. Calling Stop before
            // Play restarts it if it is already playing.
            var drawableId = newIcons.First().DrawableIndex;
            var soundName = string.Format(StickySoundTemplate, drawableId);
            var soundPlayer = UtilsV3.GetSound(MachineEnvironment.SoundsScene.FindById<AbstractNode>(soundName));
            soundPlayer?.Stop();
            soundPlayer?.Play();
            foreach (var icon in newIcons)
            {
                var stickyObject = LoadStickyObject(icon.DrawableIndex, icon.Reel, icon.Line);
                _stickyObjects.Add(stickyObject);
                stickyObject.PostStateMachineEvent("default");
                if (reel < 0)
                {
                    stickyObject.PostStateMachineEvent("anim");
                    continue;
                }
                // Awaiting here shows the icons on the stopped reel one after another.
                await stickyObject.PostStateMachineEventAsync("show");
                stickyObject.PostStateMachineEvent("anim");
            }
            _stickedIcons.AddRange(newIcons);
        }

        private Vector2D GetPositionInReels(int reelIndex, int lineIndex)
        {
            return new Vector2D(_reelEngine.ReelConfig.SymbolSize.X * reelIndex, _reelEngine.ReelConfig.SymbolSize.Y * lineIndex);
        }

        private void UnStickIcons()
        {
            // Objects are disposed and both lists are cleared together, so the next StickIcons
            // call treats every position as new.
            _stickyObjects.ForEach(x => x.RemoveFromParentAndDispose());
            _stickyObjects.Clear();
            _stickedIcons.Clear();
        }

        public override void Unload(LoadContext context)
        {
            UnStickIcons();
            base.Unload(context);
        }
    }
}
