/*
 * Binds one jackpot entry in the panel. It finds node jackpot_item_{id} and its jp_txt text, shows
 * the bet manager's total feature value times a fixed multiplier, and posts an anim state machine
 * event, either awaited or fire-and-forget.
 */
using System;
using System.Threading.Tasks;
using TelmeRia.Shared.Managers;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot263.Jackpot
{
    internal class Slot263JackpotItem
    {
        private readonly double _multiplier;
        private readonly ControlNode _node;
        private readonly TextRendererNode _text;
        private readonly GameFeatureManager _betManager;
        private string JackpotItemPattern => "jackpot_item_{0}";

        public Slot263JackpotItem(int jackpotId, ControlNode scene, double multiplier, GameFeatureManager betManager)
        {
            _multiplier = multiplier;
            _betManager = betManager;
            // Example: jackpotId 1 looks up node "jackpot_item_1" inside the given panel.
            _node = scene.FindById<ControlNode>(String.Format(JackpotItemPattern, jackpotId));
            _text = _node.FindById<TextRendererNode>("jp_txt");
        }

        public void Update()
        {
            // Recomputed from the current bet on each call; e.g. a total feature value of 500 with
            // multiplier 20 gives 10000, formatted by ToCommaSeparatedString.
            SetValue(_betManager.TotalFeatureValue * _multiplier);
        }

        private void SetValue(double value)
        {
            _text.TextLineRenderer.Text = value.ToCommaSeparatedString();
        }

        public Task ShowAnimAsync()
        {
            return _node.PostStateMachineEventAsync("anim");
        }

        public void ShowAnim()
        {
            _node.PostStateMachineEvent("anim");
        }
    }
}
