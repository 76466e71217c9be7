/*
 * Moves one fly object from an icon to a target node. The object is created by the Slot237 fly
 * factory from the icon, the fly holder's transform and the target's transform. It is added under
 * the "fly_holder" node and flown with the frame pulse. It then gets the "anim" event, waits the
 * configured hide delay and gets the "empty" event. The finally block removes it from the holder
 * however the flight ends.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Ext;
using Monosyne.Models;
using Monosyne.Scene.V3;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.Progress;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot237.Progress;
using TelmeRia.Slot.Slot.Slot237.Progress.Resources;

namespace TelmeRia.Slot.Slot.Slot277.Progress
{
    public class Slot277FlyProgressProcessor : ISlot237FlyProgressProcessor
    {
        private readonly Slot237FlyProgressFactory _flyControlFactory;
        private readonly ISlot277ProgressConfig _progressConfig;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly IFramePulse _pulse;
        private readonly Lazy<ContainerNode> _flyHolder;
   
        public Slot277FlyProgressProcessor(Slot237FlyProgressFactory flyControlFactory, ISlot277ProgressConfig progressConfig,
            IFramePulse pulse, ISlotSceneProvider slotSceneProvider)
        {
            _flyControlFactory = flyControlFactory;
            _progressConfig = progressConfig;
            _pulse = pulse;
            _slotSceneProvider = slotSceneProvider;
            // Found on first use and shared by every flight, including flights that run at the
            // same time.
            _flyHolder = new Lazy<ContainerNode>(() => _slotSceneProvider.SlotScene.FindById<ContainerNode>("fly_holder"));
        }

        public async Task MoveProgressToAsync(IconIndex icon, AbstractNode target,
            CancellationToken token)
        {
            var transform = _flyHolder.Value.TransformModel;

            var flyObjectControl = await _flyControlFactory.CreateAsync(icon, transform, target.TransformModel, token);

            // Added only after creation succeeds. If CreateAsync throws, nothing is added and the
            // try block is never entered.
            _flyHolder.Value.AddChild(flyObjectControl.Node);

            try
            {
                await _pulse.StartActionAsync(flyObjectControl.GetFlyAction(target), token);

                flyObjectControl.PostEvent("anim");
                // This delay takes no token, so once reached it always runs its full length before
                // "empty" is posted.
                await Task.Delay(_progressConfig.DelayFlyObjectHide);
                flyObjectControl.PostEvent("empty");
            }
            finally
            {
                // Also runs if cancellation throws earlier, so the fly node never stays in the holder.
                _flyHolder.Value.RemoveChild(flyObjectControl.Node);
            }
        }
    }
}
