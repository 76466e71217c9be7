/*
 * Drives the bonus indicator's scene nodes by posting state-machine events. Side lighters found by
 * the "lighter_{0}" pattern can be switched on or off one at a time, or all switched off together.
 * A single bonus lighter is moved left, right or center through awaitable tasks, or put back to
 * default. Initialize must run before any other method, because the lighter list and the bonus
 * node are only looked up there.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot214.Features
{
    internal class Slot214BonusIndicatorController
    {
        private readonly AbstractNode _scene;
        private List<AbstractNode> _lighters;
        private AbstractNode _bonus;

        public Slot214BonusIndicatorController(GameComponent scene)
        {
            _scene = scene.FindById<AbstractNode>("bonus_indicator");
        }

        public void Initialize()
        {
            // SetSideLight takes an index into this list, so the id must lie between zero and the
            // list count minus one.
            _lighters = _scene.FindAllByPattern<AbstractNode>("lighter_{0}");
            _bonus = _scene.FindById("bonus_lighter");
        }

        public void SetSideLight(int id, bool enable)
        {
            _lighters[id].PostStateMachineEvent(enable ? "on" : "off");
        }

        /// <summary>
        /// Posts "off" to every lighter without awaiting, leaving the bonus lighter untouched.
        /// </summary>
        public void ResetSideLight()
        {
            foreach (var item in _lighters)
            {
                item.PostStateMachineEvent("off");
            }
        }

        public Task SetBonusLeftLightAsync()
        {
            return _bonus.PostStateMachineEventAsync("left");
        }

        public Task SetBonusRightLightAsync()
        {
            return _bonus.PostStateMachineEventAsync("right");
        }

        public Task SetBonusCenterLightAsync()
        {
            return _bonus.PostStateMachineEventAsync("center");
        }

        public void ResetBonusIndicator()
        {
            _bonus.PostStateMachineEvent("default");
        }
    }
}
