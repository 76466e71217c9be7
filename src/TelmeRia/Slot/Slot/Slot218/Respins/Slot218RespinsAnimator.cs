/*
 * Switches the scene between the main reels and the respin reels. Initialize looks up every node
 * by id and must run before any other member. ShowRespins shows the respin slot and panel with the
 * starting count, turns on the golden egg meter with its prize reset, hides the info button, puts
 * every egg icon into its respins state and hides the main slot. HideRespins undoes these steps in
 * mirror order. SetRespinsCountAsync writes the new count, plays the panel's recycle animation and
 * returns the panel to its static state. SwitchBackground and PlayRespinStart each post one event,
 * to the top background and the sound node.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot218.Respins
{
    internal class Slot218RespinsAnimator : SlotComponent, IRespinsAnimator
    {
        private const string RespinRecycleStateName = "recycle";
        private const string RespinBackgroundStateName = "bg_2";
        private const string HideInfoButtonStateName = "dis2";
        
        private AbstractNode _mainSlot;
        private AbstractNode _respinSlot;
        private AbstractNode _respinPanel;
        private AbstractNode _background;
        private AbstractNode _goldenEggMeter;
        private AbstractNode _sounds;
        private AbstractTextRendererNode _goldenEggPrize;
        private AbstractTextRendererNode _respinsCount;
        private AbstractNode _infoButton;

        public override void Initialize()
        {
            base.Initialize();

            _mainSlot = MachineEnvironment.SlotScene.FindById<AbstractNode>("slot_0");
            _respinSlot = MachineEnvironment.SlotScene.FindById<AbstractNode>("slot_1");
            _background = MachineEnvironment.SlotScene.FindById<AbstractNode>("bg_top");
            _respinPanel = MachineEnvironment.SlotScene.FindById<AbstractNode>("respin_panel");
            // Looked up inside the respin panel rather than the whole scene, so _respinPanel must
            // be found first.
            _respinsCount = _respinPanel.FindById<AbstractTextRendererNode>("respin_txt");
            _goldenEggMeter = MachineEnvironment.SlotScene.FindById<AbstractNode>("golden_egg_prize_meter");
            _goldenEggPrize = MachineEnvironment.SlotScene.FindById<AbstractTextRendererNode>("golden_egg_prize");
            _infoButton = MachineEnvironment.SlotScene.FindById<AbstractNode>("btn_jackpot");
            _sounds = MachineEnvironment.SlotScene.FindById<AbstractNode>("sounds");
        }

        public void ShowRespins(int respinsCount)
        {
            _respinSlot.PostStateMachineEvent("show");
            _respinPanel.PostStateMachineEvent("static");

            // The count is written directly, e.g. 3 shows "3", without the recycle animation used
            // by SetRespinsCountAsync.
            _respinsCount.TextRenderer.Text = respinsCount.ToString();

            ShowEgg();
            MakeSmallEggs();

            _mainSlot.PostStateMachineEvent("hide");
        }

        public void HideRespins()
        {
            _respinPanel.PostStateMachineEvent("default");
            _respinSlot.PostStateMachineEvent("hide");

            HideEgg();
            MakeNormalEggs();
            
            // The main slot is shown only after the respin nodes and egg icons have been reset.
            _mainSlot.PostStateMachineEvent("default");
        }

        public async Task SetRespinsCountAsync(int count)
        {
            _respinsCount.TextRenderer.Text = count.ToString();

            // The text is changed before the recycle animation starts, and "static" is posted only
            // after it completes, so the panel settles back to rest once the animation ends.
            await _respinPanel.PostStateMachineEventAsync(RespinRecycleStateName);
            _respinPanel.PostStateMachineEvent("static");
        }

        public void ShowEgg()
        {
            _goldenEggMeter.PostStateMachineEvent("on");
            // The prize text is set back to "0" each time the meter is shown.
            _goldenEggPrize.TextRenderer.Text = "0";
            _infoButton.PostStateMachineEvent(HideInfoButtonStateName);
        }

        public void HideEgg()
        {
            _goldenEggMeter.PostStateMachineEvent("default");
            _infoButton.PostStateMachineEvent("up");
        }

        public void MakeSmallEggs()
        {
            // MakeSmallEggs and MakeNormalEggs use the same id list, so every egg icon switched to
            // "respins" is switched back to "default".
            SetIconsState("respins", Slot218Constants.AllEggsIconIds);
        }

        public void MakeNormalEggs()
        {
            SetIconsState("default", Slot218Constants.AllEggsIconIds);
        }

        public void SwitchBackground()
        {
            _background.PostStateMachineEvent(RespinBackgroundStateName);
        }

        public void PlayRespinStart()
        {
            _sounds.PostStateMachineEvent("respin_trigger");
        }

        private void SetIconsState(string state, IReadOnlyList<int> iconIds)
        {
            foreach (var iconId in iconIds)
            {
                // Only the first child of the static icon variant receives the state; the animated
                // variant is not touched.
                var icon = MachineEnvironment.IconModel.Icon(iconId, false).GetChildren()[0];
                icon.PostStateMachineEvent(state);
            }
        }
    }
}
