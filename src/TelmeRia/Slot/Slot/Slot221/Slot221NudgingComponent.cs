/*
 * Runner step that nudges reels when the current spin response has a nudging feature. It starts
 * one controller nudge per item and holds the awaiter until all of them finish. Initialize must
 * run first, because it builds the controller around the "anim_icons_holder" scene node.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Slot.Components;
using Monosyne;
using Slots.Common.API.Model.Machine.Features;

namespace TelmeRia.Slot.Slot.Slot221
{
    public class Slot221NudgingComponent : SlotComponent, IRunnerComponent
    {
        Slot221NudgingController _nudgingController;
        /// <summary>
        /// Base nudge velocity; each item multiplies it by the sign of its offset to choose the
        /// direction.
        /// </summary>
        private readonly Vector2D _velocity = new Vector2D(0, 450);

        public override void Initialize()
        {
            base.Initialize();
            
            var holder = MachineEnvironment.SlotScene.FindById<Monosyne.Scene.V3.ContainerNode>("anim_icons_holder");
            _nudgingController = new Slot221NudgingController(MachineEnvironment.ReelEngine, holder, MachineEnvironment.SlotUiControlFactory);
        }

        public void Run(Awaiter<bool> awaiter)
        {
            IList<ReelNudgingItem> nudgingInfo = CurrentResponse.GetNudgingFeature();
            // Returning before AddRef leaves the awaiter untouched when there is nothing to nudge.
            if (nudgingInfo.Count <= 0)
            {
                return;
            }
            
            awaiter.AddRef();
            var list = new List<Task>(nudgingInfo.Count);
            foreach (var info in nudgingInfo)
            {
                // With start 5 and end 3, the offset is -2, so the reel moves 2 positions with
                // velocity (0, -450).
                var offset = info.EndPosition - info.StartPosition;
                var sign = Math.Sign(offset);
                var nudgingTask = _nudgingController.NudgeReelAsync(info.ReelId, Math.Abs(offset), info.NudgingIcons, _velocity * sign);
                list.Add(nudgingTask);
            }
            
            // Runs right after the tasks start, not after they finish.
            LastResponse.ApplyNudging();
            
            // ContinueWith runs on any completion of WhenAll, including a faulted one, so the
            // reference taken by AddRef is always released.
            Task.WhenAll(list).ContinueWith(t => awaiter.Release());
        }
    }
}
