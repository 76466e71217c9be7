/*
 * Animates jackpot progression icons after a spin. For each view-reel cell holding an icon from a
 * free spins jackpot group, it hides the reel entity, puts a fly icon in a holder at the cell's
 * position, reveals the jackpot id, then shrinks and flies the icon to its progression letter
 * before restoring the entity and disposing the holder. Cells are handled one at a time, reel by
 * reel and line by line, and each fly is followed by the progression controller's animation for
 * that letter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using Index = Monosyne.Entities.Index;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.Components;
using Slots.Common.Utils.AnimatePropertyActions;

namespace TelmeRia.Slot.Slot.Slot286.JackpotProgression
{
    public class Slot286FlyJackpotProcessor
    {
        private readonly IFramePulse _framePulse;
        private readonly Slot286JackpotHoldersProvider _jackpotHoldersProvider;
        private readonly Slot286JackpotIconFactory _jackpotIconFactory;
        private readonly Slot286JackpotProgressionConfig _jackpotProgressionConfig;
        private readonly Slot286JackpotProgressionController _jackpotProgressionController;
        private readonly IMultiReelEngine _multiReelEngine;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ISlotSwitcher _slotSwitcher;
        /// <summary>
        /// Flattened icon ids of all free spins jackpot groups, built once on first use; with the
        /// default config these are 23 to 41.
        /// </summary>
        private readonly Lazy<IEnumerable<int>> _jackpotIconsList;
        /// <summary>
        /// Resolved from the reel engine that is current at first use, then cached.
        /// </summary>
        private readonly Lazy<Index> _drawableIndex;

        /// <summary>
        /// Resolved on every access, so it follows the slot switcher's current mode.
        /// </summary>
        private ReelEngine CurrentReelEngine => _multiReelEngine.ReelEngines[_slotSwitcher.CurrentMode];
        
        public Slot286FlyJackpotProcessor(
            Slot286JackpotProgressionController jackpotProgressionController,
            Slot286JackpotIconFactory jackpotIconFactory,
            Slot286JackpotHoldersProvider jackpotHoldersProvider,
            Slot286JackpotProgressionConfig jackpotProgressionConfig,
            IResponseProvider<SpinResponse> responseProvider,
            IMultiReelEngine multiReelEngine,
            ISlotSwitcher slotSwitcher,
            IFramePulse framePulse)
        {
            _jackpotProgressionController = jackpotProgressionController;
            _jackpotIconFactory = jackpotIconFactory;
            _jackpotHoldersProvider = jackpotHoldersProvider;
            _jackpotProgressionConfig = jackpotProgressionConfig;
            _responseProvider = responseProvider;
            _multiReelEngine = multiReelEngine;
            _slotSwitcher = slotSwitcher;
            _framePulse = framePulse;

            _jackpotIconsList = new Lazy<IEnumerable<int>>(() => _jackpotProgressionConfig.FreeSpinsJackpots.SelectMany(i => i.Value));
            _drawableIndex = new Lazy<Index>(() => CurrentReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex));
        }

        /// <summary>
        /// Replace icons from the ReelEngine to the Free Spins ui and play fly animation 
        /// </summary>
        /// <param name="token">Cancellation token</param>
        /// <returns>Task</returns>
        public async Task MoveProgressToAsync(CancellationToken token)
        {
            // Reads the view reels of the current response at call time; viewReels[reel][line] is
            // an icon id.
            var viewReels = _responseProvider.Current.ViewReels;

            for (var reel = 0; reel < viewReels.Count; reel++)
            {
                for (var line = 0; line < viewReels[reel].Count; line++)
                {
                    var iconId = viewReels[reel][line];
                    // Cells without a jackpot icon are skipped and produce no animation.
                    if (!_jackpotIconsList.Value.Contains(iconId))
                    {
                        continue;
                    }

                    // A new holder and icon are created per cell; the factory throws cancellation
                    // when creation yields null.
                    var holder = await _jackpotIconFactory.CreateHolderAsync(token);
                    var icon = await _jackpotIconFactory.CreateIconAsync(iconId, token);
                    // jp is the group whose icon list holds this id; its key is the jackpot id
                    // shown on the fly icon. The id already passed the check above, so a group is
                    // found.
                    var jp = _jackpotProgressionConfig.FreeSpinsJackpots.FirstOrDefault(i => i.Value.Any(j => j == iconId));
                    
                    // The entity may be null, so both drawable index writes are guarded; writing 0
                    // hides it while the copy flies.
                    var entity = CurrentReelEngine.GetForceStopedEntity(reel, line);
                    entity?.Set(_drawableIndex.Value, 0); // Disable visibility
                    // The holder is placed at the cell's on-reel position before joining the base
                    // holder, so the icon starts over its cell.
                    holder.SetPosition(CurrentReelEngine.GetIconPositionOnReels(reel, line));
                    holder.Add(icon.Node);

                    _jackpotHoldersProvider.GetBaseHolder().AddChild(holder.Node);
                    // Phase one runs two branches in parallel: a wait of JackpotSetJackpotDelay
                    // (1800 by default) then SetJackpotId, and a wait of
                    // JackpotTransformationDelay (2000) alongside the holder's "anim". Phase two
                    // starts the hide, restores the entity, and scales and moves the icon over
                    // JackpotProgressionFlyDelay (500). The last step removes the icon and
                    // disposes the holder; the await ends after it.
                    await _framePulse.StartActionAsync(
                        new SequenceInterval(
                            new ParallelInterval(
                                new SequenceInterval(
                                    new EmptyIntervalAction(_jackpotProgressionConfig.JackpotSetJackpotDelay),
                                    new FuncIntervalAction(() => icon.SetJackpotId(jp.Key))),
                                new ParallelInterval(
                                    new EmptyIntervalAction(_jackpotProgressionConfig.JackpotTransformationDelay),
                                    new FuncIntervalAction(() => holder.AnimAsync(token)))),
                            new ParallelInterval(
                                new FuncIntervalAction(() =>
                                {
                                    // The hide task is not awaited, so scaling and moving start at
                                    // once.
                                    holder.HideAsync(token);
                                    // Writing the icon id back into the drawable index makes the
                                    // reel icon visible again.
                                    entity?.Set(_drawableIndex.Value, iconId); // Enable visibility
                                }),
                                GetScaleAction(icon),
                                GetMoveAction(icon, _jackpotHoldersProvider.GetDestinationHolder(iconId))),
                            new FuncIntervalAction(() =>
                            {
                                // The icon is detached and disposed first, then the holder is
                                // removed from the base holder and disposed.
                                holder.Remove(icon.Node);
                                _jackpotHoldersProvider.GetBaseHolder().RemoveChild(holder.Node, ComponentRemoveMode.Dispose);
                            })), 
                        token);

                    // Each fly finishes before its progression letter animates, and the letter
                    // finishes before the next cell starts.
                    await _jackpotProgressionController.AnimAsync(iconId, token);
                }
            }
        }

        /// <summary>
        /// Scales from 1 to JackpotProgressionScale (0.4 by default) over the same duration as the
        /// move, so the icon shrinks as it flies.
        /// </summary>
        private AbstractIntervalAction GetScaleAction(AbstractNode icon)
        {
            return new ScaleAction(
                icon, 
                _jackpotProgressionConfig.JackpotProgressionFlyDelay, 
                Vector2D.One,
                new Vector2D(_jackpotProgressionConfig.JackpotProgressionScale,
                    _jackpotProgressionConfig.JackpotProgressionScale));
        }
        
        /// <summary>
        /// Moves linearly toward the destination node over JackpotProgressionFlyDelay; the
        /// destination is the progression letter found for this icon id.
        /// </summary>
        private AbstractIntervalAction GetMoveAction(AbstractNode source, AbstractNode dest)
        {
            return new MoveToObjectV3(source, dest)
                .WithInterpolateFunction(Vector2D.LinearInterpolationDelegate)
                .WithDuration(_jackpotProgressionConfig.JackpotProgressionFlyDelay);
        }
    }
}
