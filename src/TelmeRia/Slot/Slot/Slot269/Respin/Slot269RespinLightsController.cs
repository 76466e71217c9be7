/*
 * Controls the respin light nodes in the slot scene and the anticipation sound in the sound scene.
 * Both lookups are lazy, so the scenes are searched on first use rather than at construction.
 */
using System;
using System.Collections.Generic;
using Monosyne.Ext;
using TelmeRia.Shared;
using TelmeRia.Slot.Scene;
using Monosyne.Scene.V3;
using Monosyne.Sound;
using Slots.Common.Utils.Machines;

namespace TelmeRia.Slot.Slot.Slot269.Respin
{
    public class Slot269RespinLightsController : ISlot269RespinLightsController
    {
        private readonly Lazy<IList<ControlNode>> _lights;
        private readonly Lazy<SoundPlayerNode> _sound;

        public Slot269RespinLightsController(ISlotSceneProvider sceneProvider)
        {
            _lights = new Lazy<IList<ControlNode>>(() =>
                sceneProvider.SlotScene.FindAllByPattern<ControlNode>("light_{0}"));
            _sound = new Lazy<SoundPlayerNode>(()=>
                sceneProvider.SoundScene
                    .FindById<AbstractNode>("anticipation_respin")
                    .GetSound());
        }

        /// <summary>
        /// id indexes the found light list directly, so the list order must match the position
        /// numbers callers pass in. The sound plays only if the node returned one.
        /// </summary>
        public void ShowLights(int id)
        {
            _lights.Value[id].PostStateMachineEvent("on");
            _sound.Value?.Play();
        }

        public void HideLights()
        {
            _sound.Value?.Stop();
            foreach (var v in _lights.Value)
            {
                v.PostStateMachineEvent("off");
            }
        }
    }
}
